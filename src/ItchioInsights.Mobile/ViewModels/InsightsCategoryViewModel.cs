/*
 * Exposes one category's data for binding. The header and three distribution lists (raw, binary
 * and top-ten) are copied from a CategoryDataPointCollections into observable collections owned by
 * the view model. The public constructor runs setup once, and calling setup again re-syncs from
 * the current source.
 */
using ItchioInsights.Models;
using System.Collections.ObjectModel;

namespace ItchioInsights.ViewModels
{
	public class InsightsCategoryViewModel : BindableModel
	{
		public string Header { get => _header; set => SetProperty(ref _header, value); }
		public CategoryDataPointCollections CategoryDistributionsCollection { get => _categoryDataPointCollections; set => SetProperty(ref _categoryDataPointCollections, value); }
        public ObservableCollection<DataPointCollection> RawDistributions { get => _rawDistributions; set => SetProperty(ref _rawDistributions, value); }
        public ObservableCollection<DataPointCollection> BinaryDistributions { get => _binaryDistributions; set => SetProperty(ref _binaryDistributions, value); }
        public ObservableCollection<DataPointCollection> TopTenDistributions { get => _topTenDistributions; set => SetProperty(ref _topTenDistributions, value); }

		string _header = "";
		CategoryDataPointCollections _categoryDataPointCollections;
		/// <summary>
		/// Created at field initialization, before any constructor body runs, so setup can clear
		/// them; they are never replaced, so bindings keep one instance and see Clear and Add
		/// notifications.
		/// </summary>
		ObservableCollection<DataPointCollection> _rawDistributions = new ObservableCollection<DataPointCollection>();
		ObservableCollection<DataPointCollection> _binaryDistributions = new ObservableCollection<DataPointCollection>();
		ObservableCollection<DataPointCollection> _topTenDistributions = new ObservableCollection<DataPointCollection>();

		private InsightsCategoryViewModel()
		{
			setup();
		}

		public InsightsCategoryViewModel(CategoryDataPointCollections collections)
		{
			CategoryDistributionsCollection = collections;
			setup();
		}

		/// <summary>
		/// Despite async void it contains no await, so it runs to completion synchronously; each
		/// list is cleared before refilling, so repeated calls never duplicate entries.
		/// </summary>
		public async void setup()
		{
			Header = CategoryDistributionsCollection.Header;

			RawDistributions.Clear();
			foreach (var collection in CategoryDistributionsCollection.RawDistributions) { RawDistributions.Add(collection); }

			BinaryDistributions.Clear();
			foreach (var collection in CategoryDistributionsCollection.BinaryDistributions) { BinaryDistributions.Add(collection); }

			TopTenDistributions.Clear();
			foreach (var collection in CategoryDistributionsCollection.TopTenDistributions) { TopTenDistributions.Add(collection); }
		}
	}
}

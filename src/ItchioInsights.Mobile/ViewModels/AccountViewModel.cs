/*
 * View model for the account page: it sets the title, fetches the current session's user
 * asynchronously, and exposes a command that opens that user's web page in the browser.
 */
using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Mobile.Pages;
using ItchioInsights.Services;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ItchioInsights.ViewModels
{
	public class AccountViewModel : BaseViewModel
	{
		public UserInfo User { get => _user; set => SetProperty(ref _user, value); }
		public AccountPage Page { get => _page; set => SetProperty(ref _page, value); }

		public AccountViewModel()
		{
			setup();
			setupCommands();
		}

		public AccountViewModel(AccountPage page)
		{
			Page = page;
			
			setup();
			setupCommands();
		}

		public ICommand GoToUserWebPage { get; private set; }

		private UserInfo _user;
		private AccountPage _page;

		// Commands
		async void OnGoToUserWebPage()
		{
			// setup is async void, so this command can run before User is assigned; the null check
			// makes that a no-op.
			if (_user != null)
				await Browser.OpenAsync(_user.Url);
		}
		
		async void setup()
		{
			Title = "Account";
			User = (await SessionManager.CurrentSession())?.User.Info;
		}

		// Have to be called after setup
		private void setupCommands()
		{
			GoToUserWebPage = new Command(OnGoToUserWebPage);
		}
	}
}

/*
 * Data object for the game details page, holding one game with its snapshots, earnings total and
 * cover image.
 */
using System.Collections.ObjectModel;
using Dev.Nordadex.Itchio.Models;
using ItchioInsights.Models;

namespace ItchioInsights.ViewModels;

    public class GameDetails
    {
        public Game Game { get; set; }

        public ObservableCollection<GameSnapshot> Snapshots { get; set; }

        public bool HasPlatforms
        {
            get
            {
                // No game reads as no platforms, which avoids a null dereference before Game is
                // set.
                if (Game is null)
                {
                    return false;
                }

                return (Game.IsWindows || Game.IsOSx || Game.IsAndroid || Game.IsLinux);
            }
        }

        public int GameEarningsTotal { get; set; } = 0;

        public string? ComputedCoverImage { get; set; }
    }

/*
 * Holds one Int32 count per item kind, keyed in JSON by the PascalCase property names, since no
 * attributes rename them, unlike the snake_case bundle keys.
 */
using System;

namespace ItchioInsights.Metrics.Models
{
    public class MetricsTotals
    {
        public Int32 Soundtracks { get; set; }
        public Int32 Books { get; set; }
        public Int32 Misc { get; set; }
        public Int32 Comics { get; set; }
        public Int32 GameMods { get; set; }
        public Int32 GameAssets { get; set; }
        public Int32 PhysicalGames { get; set; }
        public Int32 Tools { get; set; }
        public Int32 Games { get; set; }
        public Int32 Items { get; set; }
    }
}

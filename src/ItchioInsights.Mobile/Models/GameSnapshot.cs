/*
 * Records view, purchase and download counts at one point in time.
 */
namespace ItchioInsights.Models;

public class GameSnapshot {
    public DateTime Timestamp { get; set; }
    public int Views { get; set; }
    public int Purchases { get; set; }
    public int Downloads { get; set; }
}

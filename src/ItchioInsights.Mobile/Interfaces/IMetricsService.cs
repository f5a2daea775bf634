/*
 * Contract to fetch metrics with given attempts and millisecond delay, or clear them.
 */
using System.Threading.Tasks;
using ItchioInsights.Metrics.Models;

namespace ItchioInsights.Interfaces;

public interface IMetricsService
{
    Task<MetricsBundle> GetMetricsAsync(int attempts, int attemptDelayMs);
    void ClearMetrics();
}

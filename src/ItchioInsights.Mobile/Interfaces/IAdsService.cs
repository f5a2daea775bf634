/*
 * Contract for showing an ad asynchronously and reporting a boolean result.
 */
using System.Threading.Tasks;

namespace ItchioInsights.Interfaces;

public interface IAdsService
{
    Task<bool> ShowAsync();
}

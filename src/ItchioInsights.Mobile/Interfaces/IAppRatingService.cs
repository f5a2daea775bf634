/*
 * Contract with one asynchronous Show call for app rating.
 */
using System.Threading.Tasks;

namespace ItchioInsights.Interfaces;

public interface IAppRatingService
{
    Task Show();
}

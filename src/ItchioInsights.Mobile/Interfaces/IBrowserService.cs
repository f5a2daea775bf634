/*
 * Contract to open a Uri or string URL, returning a boolean.
 */
using System;
using System.Threading.Tasks;

namespace ItchioInsights.Interfaces;

public interface IBrowserService
{
    Task<bool> Open(Uri uri);

    Task<bool> Open(string url);
}

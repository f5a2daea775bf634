/*
 * Runs a caller's registration callback against the builder's service collection and returns the
 * same builder, so configuration calls can chain.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Hosting;

namespace ItchioInsights.Extensions;

internal static class MauiAppBuilderExtensions
{
    internal static MauiAppBuilder ConfigureServices(this MauiAppBuilder mauiAppBuilder, Action<IServiceCollection> services)
    {
        services(mauiAppBuilder.Services);
        return mauiAppBuilder;
    }
}

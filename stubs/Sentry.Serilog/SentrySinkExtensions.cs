// Stand-in for Sentry.Serilog's sink: the error-tracking server can't be had here, so each
// event goes to standard output with its level and exception, through Serilog's console sink.
using System;
using Serilog.Configuration;

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration,
            Action<Sentry.Serilog.SentrySerilogOptions> configureOptions)
        {
            var options = new Sentry.Serilog.SentrySerilogOptions();
            configureOptions(options);
            return loggerConfiguration.Console(
                outputTemplate: "[analytics {Level}] {Message}{NewLine}{Exception}");
        }
    }
}

namespace Sentry.Serilog
{
    public class SentrySerilogOptions
    {
        public string Dsn { get; set; }
        public string Environment { get; set; }
    }
}

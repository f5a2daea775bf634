// Builds the metrics server from the command-line arguments and runs it until stopped.
ItchioInsights.Stubs.MetricsServer.Create(args).Run();

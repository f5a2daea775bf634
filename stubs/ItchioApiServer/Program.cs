// Builds the API server from the command-line arguments and runs it until stopped.
ItchioInsights.Stubs.ItchioApiServer.Create(args).Run();

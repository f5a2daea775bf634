// Stand-in for the phone: starts the app and reads the user's commands from standard input.
// ITCHIO_INSIGHTS_PREFERENCES names the file that keeps the app's preferences across starts.
using ItchioInsights.Host;

var preferences = Environment.GetEnvironmentVariable("ITCHIO_INSIGHTS_PREFERENCES")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".itchio-insights", "preferences.json");
var phone = new Phone(preferences);
Console.Write(phone.Start());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Console.WriteLine("> " + line.Trim());
    Console.Write(phone.Run(line));
}

namespace ItchioInsights.Models;

/// <summary>
/// A basic panel for displaying an image and description for onboarding.
/// </summary>
public class OnboardingPagePanel {
    public string Image { get; set; } 
    public string Description { get; set; }

    /// <summary>
    /// Both values are stored as given, and neither is checked for null.
    /// </summary>
    public OnboardingPagePanel(string image, string description) {
        Image = image;
        Description = description;
    }
}

// Stand-in for Syncfusion.Maui.ProgressBar (a paid control no registry serves here): a plain
// view that holds its settings; showing it or not is the View's IsVisible.
namespace Syncfusion.Maui.ProgressBar;

public class SfLinearProgressBar : View
{
    public Brush ProgressFill { get; set; }
    public Brush TrackFill { get; set; }
    public bool IsIndeterminate { get; set; }
}

/*
 * Exposes the generated Android resource constants through the app's own namespace.
 */
using Microsoft.Maui.Controls;

namespace ItchioInsights
{
    public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant
    {
    }
}

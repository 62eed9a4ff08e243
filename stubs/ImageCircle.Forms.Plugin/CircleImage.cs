// Stand-in for the ImageCircle.Forms.Plugin library (not served here): a round image is an Image.
using Xamarin.Forms;

namespace ImageCircle.Forms.Plugin.Abstractions
{
    public class CircleImage : Image
    {
    }
}

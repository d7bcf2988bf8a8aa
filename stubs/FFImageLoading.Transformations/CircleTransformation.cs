// Stand-in for FFImageLoading's CircleTransformation (not served): names the transformation; the
// text screen of the host draws no pixels, so nothing is cut.
namespace FFImageLoading.Transformations
{
    public class CircleTransformation : FFImageLoading.Work.ITransformation
    {
    }
}

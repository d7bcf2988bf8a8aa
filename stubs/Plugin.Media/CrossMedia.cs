// Stand-in for the camera and gallery (Xam.Plugin.Media, not served). The picture taken or picked
// is the image file that CrossMedia.PictureFile names (the host sets it from its settings); when
// it names none, the person cancelled and the call answers null.
using System.IO;
using System.Threading.Tasks;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static string PictureFile;
        public static Abstractions.Media Current { get; } = new Abstractions.Media();
    }
}

namespace Plugin.Media.Abstractions
{
    public class Media
    {
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult(Picture());
        public Task<MediaFile> PickPhotoAsync() => Task.FromResult(Picture());

        private static MediaFile Picture() =>
            string.IsNullOrEmpty(CrossMedia.PictureFile) ? null : new MediaFile(CrossMedia.PictureFile);
    }

    public class StoreCameraMediaOptions
    {
        public bool SaveToAlbum { get; set; }
        public string Name { get; set; }
    }

    public class MediaFile : System.IDisposable
    {
        public MediaFile(string path) { Path = path; }
        public string Path { get; }
        public Stream GetStream() => File.OpenRead(Path);
        public void Dispose() { }
    }
}

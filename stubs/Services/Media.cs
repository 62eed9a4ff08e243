// Stand-in for the Xam.Plugin.Media library (not served here) and the phone's gallery and camera:
// the gallery is the folder gallery/ in the data folder, and a pick gives its newest image, or null
// (a cancelled pick) when it is empty. The camera, a device, is a plain stand-in: a photo taken is the
// newest image in the folder camera/ of the data folder, or null (a cancelled shot) when there is none.
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static MediaImplementation Current { get; } = new MediaImplementation();
    }

    public class MediaImplementation
    {
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            return Newest("gallery");
        }

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            return Newest("camera");
        }

        static Task<MediaFile> Newest(string folder)
        {
            var images = new DirectoryInfo(Services.DataFolder.PathOf(folder));
            var newest = images.Exists ? images.GetFiles().OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault() : null;
            return Task.FromResult(newest == null ? null : new MediaFile(newest.FullName));
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize
    {
        Large
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
    }

    public class StoreCameraMediaOptions
    {
        public bool SaveToAlbum { get; set; }
        public PhotoSize PhotoSize { get; set; }
    }

    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream()
        {
            return File.OpenRead(Path);
        }
    }
}

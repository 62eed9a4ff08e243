// Stand-in for the Xam.Plugin.Media library (not served here) and the phone's gallery and camera:
// the gallery is the folder gallery/ in the data folder, and a pick gives its newest image, or null
// (a cancelled pick) when it is empty. This machine has no camera.
using System;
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
        public bool IsCameraAvailable => false;
        public bool IsTakePhotoSupported => false;

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            var gallery = new DirectoryInfo(Services.DataFolder.PathOf("gallery"));
            var newest = gallery.Exists ? gallery.GetFiles().OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault() : null;
            return Task.FromResult(newest == null ? null : new MediaFile(newest.FullName));
        }

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            throw new NotSupportedException("No camera available.");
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

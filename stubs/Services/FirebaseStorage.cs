// Stand-in for the FirebaseStorage.net library (not served here) and the cloud file store behind
// it: files under storage/<bucket>/<path> in the data folder; a download URL is a file:// URL.
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase.Storage
{
    public class FirebaseStorage
    {
        readonly string bucket;

        public FirebaseStorage(string storageBucket)
        {
            bucket = storageBucket;
        }

        public FirebaseStorageReference Child(string childRoot)
        {
            return new FirebaseStorageReference(new[] { "storage", bucket, childRoot });
        }
    }

    public class FirebaseStorageReference
    {
        readonly string[] path;

        internal FirebaseStorageReference(string[] path)
        {
            this.path = path;
        }

        public FirebaseStorageReference Child(string name)
        {
            return new FirebaseStorageReference(path.Concat(new[] { name }).ToArray());
        }

        string FilePath => Services.DataFolder.PathOf(path);

        /// <summary>Stores the stream's bytes and gives the file's download URL.</summary>
        public Task<string> PutAsync(Stream stream)
        {
            using (var file = File.Create(FilePath))
                stream.CopyTo(file);
            return GetDownloadUrlAsync();
        }

        public Task DeleteAsync()
        {
            File.Delete(FilePath);
            return Task.CompletedTask;
        }

        public Task<string> GetDownloadUrlAsync()
        {
            if (!File.Exists(FilePath))
                throw new FileNotFoundException("Object does not exist at location.", string.Join("/", path.Skip(2)));
            return Task.FromResult(new System.Uri(FilePath).AbsoluteUri);
        }
    }
}

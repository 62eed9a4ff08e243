// Stand-in for the FirebaseDatabase.net library (not served here) and the cloud database behind it:
// one JSON tree in the data folder (database.json), shaped like the cloud database. The URL given
// to FirebaseClient is not contacted.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Firebase.Database.Query;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    /// <summary>
    /// FirebaseClient here keeps only an in-memory path into the local database.json tree.
    /// </summary>
    public class FirebaseClient
    {
        public FirebaseClient(string baseUrl)
        {
        }

        public ChildQuery Child(string resourceName)
        {
            return new ChildQuery(new[] { resourceName });
        }
    }

    public class FirebaseObject<T>
    {
        public FirebaseObject(string key, T obj)
        {
            Key = key;
            Object = obj;
        }

        public string Key { get; }
        public T Object { get; }
    }
}

namespace Firebase.Database.Query
{
    public class ChildQuery
    {
        static readonly JsonSerializer Serializer = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore };
        readonly string[] path;

        internal ChildQuery(string[] path)
        {
            this.path = path;
        }

        public ChildQuery Child(string name)
        {
            return new ChildQuery(path.Concat(new[] { name }).ToArray());
        }

        public Task<IReadOnlyCollection<FirebaseObject<T>>> OnceAsync<T>()
        {
            var node = Node(Load(), false);
            IReadOnlyCollection<FirebaseObject<T>> items = node == null
                ? new List<FirebaseObject<T>>()
                : node.Properties().Select(p => new FirebaseObject<T>(p.Name, p.Value.ToObject<T>(Serializer))).ToList();
            return Task.FromResult(items);
        }

        /// <summary>Adds the object under a new key that sorts after the earlier ones.</summary>
        public Task<FirebaseObject<T>> PostAsync<T>(T obj)
        {
            var root = Load();
            var node = Node(root, true);
            // Real push keys are 20-character strings built from a timestamp and random
            // characters; this stub's key is a dash and the 19-digit UTC tick count, raised to one
            // past any larger numeric key already under the node.
            var key = System.DateTime.UtcNow.Ticks;
            foreach (var existing in node.Properties())
                if (long.TryParse(existing.Name.TrimStart('-'), out var earlier) && earlier >= key)
                    key = earlier + 1;
            var name = "-" + key.ToString("D19");
            node[name] = JToken.FromObject(obj, Serializer);
            Save(root);
            return Task.FromResult(new FirebaseObject<T>(name, obj));
        }

        public Task PutAsync<T>(T obj)
        {
            var root = Load();
            var parent = new ChildQuery(path.Take(path.Length - 1).ToArray()).Node(root, true);
            parent[path.Last()] = JToken.FromObject(obj, Serializer);
            Save(root);
            return Task.CompletedTask;
        }

        public Task DeleteAsync()
        {
            var root = Load();
            new ChildQuery(path.Take(path.Length - 1).ToArray()).Node(root, false)?.Remove(path.Last());
            Save(root);
            return Task.CompletedTask;
        }

        JObject Node(JObject root, bool create)
        {
            var node = root;
            foreach (var name in path)
            {
                if (!(node[name] is JObject child))
                {
                    if (!create)
                        return null;
                    node[name] = child = new JObject();
                }
                node = child;
            }
            return node;
        }

        static string FilePath => Services.DataFolder.PathOf("database.json");

        static JObject Load()
        {
            return File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
        }

        static void Save(JObject root)
        {
            File.WriteAllText(FilePath, root.ToString());
        }
    }
}

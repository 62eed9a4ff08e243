// Stand-in for the phone's Xamarin.Forms platform (what Forms.Init and a device would provide):
// platform services, device info and system resources, on one single-threaded main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>The main thread: everything posted to it runs, in order, when it is pumped.</summary>
    public class MainThread : SynchronizationContext
    {
        readonly Queue<Tuple<SendOrPostCallback, object>> queue = new Queue<Tuple<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue)
                queue.Enqueue(Tuple.Create(d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            d(state);
        }

        /// <summary>Runs what is queued until the queue is empty.</summary>
        public void Pump()
        {
            while (true)
            {
                Tuple<SendOrPostCallback, object> next;
                lock (queue)
                {
                    if (queue.Count == 0)
                        return;
                    next = queue.Dequeue();
                }
                next.Item1(next.Item2);
            }
        }
    }

    class PlatformServices : IPlatformServices
    {
        readonly MainThread mainThread;
        readonly Action<Uri> openUri;

        public PlatformServices(MainThread mainThread, Action<Uri> openUri)
        {
            this.mainThread = mainThread;
            this.openUri = openUri;
        }

        public bool IsInvokeRequired => SynchronizationContext.Current != mainThread;
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action)
        {
            mainThread.Post(state => action(), null);
        }

        public Ticker CreateTicker()
        {
            return new PhoneTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            return size == NamedSize.Large ? 22 : size == NamedSize.Medium ? 17 : 14;
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            // Reads a local file at the URI's path, where the Android platform services download
            // the URI over HTTP.
            return Task.FromResult<Stream>(File.OpenRead(uri.LocalPath));
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            throw new NotSupportedException("No isolated storage on this phone.");
        }

        public void OpenUriAction(Uri uri)
        {
            openUri(uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(state => mainThread.Post(s => { if (!callback()) timer.Dispose(); }, null), null, interval, interval);
        }

        public void QuitApplication()
        {
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Every view measures 100 by 20 here, whatever its content, where a native renderer
            // measures the real control.
            return new SizeRequest(new Size(100, 20));
        }
    }

    class PhoneTicker : Ticker
    {
        /// <summary>
        /// Both timer hooks do nothing, so this ticker never ticks, unlike a device's frame ticker,
        /// which drives animations while enabled.
        /// </summary>
        protected override void EnableTimer()
        {
        }

        protected override void DisableTimer()
        {
        }
    }

    class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    public class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }
}

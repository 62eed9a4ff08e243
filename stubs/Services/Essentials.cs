// Stand-in for the phone services of Xamarin.Essentials, whose served netstandard build throws on
// this machine: permissions are granted, and Launcher hands the URI to the platform
// (Device.OpenUri), which the phone stand-in shows.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Granted
    }

    public static class Permissions
    {
        public class StorageRead
        {
        }

        public class Camera
        {
        }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
        {
            return Task.FromResult(PermissionStatus.Granted);
        }

        public static Task<PermissionStatus> RequestAsync<TPermission>()
        {
            return Task.FromResult(PermissionStatus.Granted);
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Device.OpenUri(uri);
            return Task.CompletedTask;
        }
    }
}

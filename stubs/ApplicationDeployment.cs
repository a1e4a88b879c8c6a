// Stand-in for ClickOnce's System.Deployment.Application, which Mono ships empty.
// The update check reads a deployment manifest from a local file named by the environment
// variable UPDATE_MANIFEST (never a network address) and compares the version of its
// first assemblyIdentity with the program's version. The program never counts as network
// deployed: Mono has no application-scoped isolated storage, so the settings stay in the
// assembly-scoped store (GetIsolatedStore).
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Xml;

namespace System.Deployment.Application
{
    internal class DeploymentProgressChangedEventArgs : ProgressChangedEventArgs
    {
        public DeploymentProgressChangedEventArgs(int percentage, object state)
            : base(percentage, state)
        {
        }
    }

    internal delegate void DeploymentProgressChangedEventHandler(object sender, DeploymentProgressChangedEventArgs e);

    internal class CheckForUpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly bool update_available;
        private readonly Version available_version;

        public CheckForUpdateCompletedEventArgs(Exception error, bool cancelled, bool update_available, Version available_version)
            : base(error, cancelled, null)
        {
            this.update_available = update_available;
            this.available_version = available_version;
        }

        public bool UpdateAvailable { get { RaiseExceptionIfNecessary(); return update_available; } }
        public Version AvailableVersion { get { RaiseExceptionIfNecessary(); return available_version; } }
    }

    internal delegate void CheckForUpdateCompletedEventHandler(object sender, CheckForUpdateCompletedEventArgs e);

    /// <summary>
    /// This class derives straight from Exception, while the library's InvalidDeploymentException
    /// derives from DeploymentException and SystemException, so a handler for either of those does
    /// not catch this one.
    /// </summary>
    internal class InvalidDeploymentException : Exception
    {
        public InvalidDeploymentException(string message) : base(message) { }
    }

    internal class ApplicationDeployment
    {
        private static readonly ApplicationDeployment current = new ApplicationDeployment();
        private volatile int cancelled;
        private bool busy;

        public event DeploymentProgressChangedEventHandler CheckForUpdateProgressChanged;
        public event CheckForUpdateCompletedEventHandler CheckForUpdateCompleted;

        private ApplicationDeployment()
        {
        }

        public static bool IsNetworkDeployed => false;

        /// <summary>
        /// Returns the single instance even though IsNetworkDeployed is false, unlike the library,
        /// which throws InvalidDeploymentException here when the application was not deployed
        /// through ClickOnce.
        /// </summary>
        public static ApplicationDeployment CurrentDeployment => current;

        /// <summary>
        /// Gives the version of the assembly holding this class, where the library gives the
        /// version of the current deployment from its manifest.
        /// </summary>
        public Version CurrentVersion => typeof(ApplicationDeployment).Assembly.GetName().Version;

        public void CheckForUpdateAsync()
        {
            if (busy)
                throw new InvalidOperationException("An update check is already running.");
            busy = true;
            cancelled = 0;
            AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
            string manifest_path = Environment.GetEnvironmentVariable("UPDATE_MANIFEST");
            ThreadPool.QueueUserWorkItem(_ => check(operation, manifest_path));
        }

        public void CheckForUpdateAsyncCancel()
        {
            cancelled = 1;
        }

        private void check(AsyncOperation operation, string manifest_path)
        {
            Exception error = null;
            bool available = false;
            Version version = null;
            try
            {
                if (string.IsNullOrEmpty(manifest_path))
                    throw new InvalidDeploymentException("No update manifest is set: UPDATE_MANIFEST is empty.");
                byte[] data;
                using (FileStream stream = File.OpenRead(manifest_path))
                {
                    long total = stream.Length;
                    data = new byte[total];
                    int done = 0;
                    while (done < total && cancelled == 0)
                    {
                        int read = stream.Read(data, done, (int)Math.Min(4096, total - done));
                        if (read <= 0)
                            break;
                        done += read;
                        int percentage = total == 0 ? 100 : (int)(done * 100L / total);
                        operation.Post(s => CheckForUpdateProgressChanged?.Invoke(this, (DeploymentProgressChangedEventArgs)s),
                            new DeploymentProgressChangedEventArgs(percentage, null));
                    }
                }
                if (cancelled == 0)
                {
                    version = read_version(data);
                    available = version > CurrentVersion;
                }
            }
            catch (Exception e)
            {
                error = e;
            }
            bool was_cancelled = cancelled != 0;
            operation.PostOperationCompleted(s =>
            {
                busy = false;
                CheckForUpdateCompleted?.Invoke(this, (CheckForUpdateCompletedEventArgs)s);
            }, new CheckForUpdateCompletedEventArgs(was_cancelled ? null : error, was_cancelled, available, version));
        }

        private static Version read_version(byte[] data)
        {
            XmlDocument document = new XmlDocument();
            using (MemoryStream stream = new MemoryStream(data))
                document.Load(stream);
            foreach (XmlElement element in document.GetElementsByTagName("*"))
                if (element.LocalName == "assemblyIdentity")
                {
                    if (!element.HasAttribute("version"))
                        break;
                    return new Version(element.GetAttribute("version"));
                }
            throw new InvalidDeploymentException("The manifest names no version.");
        }
    }
}

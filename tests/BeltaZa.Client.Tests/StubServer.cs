using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;

namespace BeltaZa.Client.Tests
{
    /// <summary>
    /// The web service stand-in (stubs/RichClientServer), started once per test run on
    /// http://127.0.0.1:8080 with its own accounts.json and stopped when the test process exits.
    /// EnsureStarted also points the client's settings (web service URL, ServerPath) at it.
    /// </summary>
    public static class StubServer
    {
        private const string BaseUrl = "http://127.0.0.1:8080/";

        private static readonly object sync = new object();
        private static Process server;
        private static bool started;

        /// <summary>The web service address (the client's BeltaZa_Client_RichClient_RichClientRef_RichClient setting).</summary>
        public static string Url { get; } = BaseUrl + "RichClient.asmx";

        /// <summary>The lines the server has written to its console, where a password reset writes the new password.</summary>
        public static readonly System.Collections.Concurrent.ConcurrentQueue<string> Output = new System.Collections.Concurrent.ConcurrentQueue<string>();

        public static void EnsureStarted()
        {
            lock (sync)
            {
                if (!started)
                {
                    // The tests count on the data as accounts.json gives it, so a server left running
                    // (by hand or by another test run) is not used.
                    if (Answers())
                        throw new InvalidOperationException("A server already answers on " + BaseUrl + ": stop it first.");
                    Start();
                    started = true;
                }

                var settings = (ApplicationSettingsBase)typeof(RichClient.Services).Assembly
                    .GetType("BeltaZa.Client.RichClient.Properties.Settings").GetProperty("Default").GetValue(null, null);
                settings["BeltaZa_Client_RichClient_RichClientRef_RichClient"] = Url;
                settings["ServerPath"] = BaseUrl;
            }
        }

        private static void Start()
        {
            var folder = ServerFolder();

            // Built here so that the server always matches the shared data types it links.
            var build = Run("build \"" + Path.Combine(folder, "RichClientServer.csproj") + "\" -nologo -v q");
            var dll = Path.Combine(folder, "bin", "Debug", "net10.0", "RichClientServer.dll");
            if (!File.Exists(dll))
                throw new InvalidOperationException("The stub server did not build: " + build);

            server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --urls " + BaseUrl.TrimEnd('/') + " --contentRoot \"" + folder + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            server.OutputDataReceived += (s, e) => { if (e.Data != null) Output.Enqueue(e.Data); };
            server.ErrorDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Stop();
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Stop();

            var end = DateTime.Now.AddSeconds(30);
            while (!Answers())
            {
                if (server.HasExited || DateTime.Now > end)
                    throw new InvalidOperationException("The stub server did not start on " + BaseUrl);
                Thread.Sleep(100);
            }
        }

        private static void Stop()
        {
            try
            {
                if (server != null && !server.HasExited)
                    server.Kill();
            }
            catch (InvalidOperationException)
            {
            }
        }

        private static bool Answers()
        {
            try
            {
                var request = WebRequest.Create(Url + "?wsdl");
                request.Timeout = 2000;
                using (request.GetResponse())
                    return true;
            }
            catch (WebException)
            {
                return false;
            }
        }

        private static string ServerFolder()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var folder = Path.Combine(dir.FullName, "stubs", "RichClientServer");
                if (File.Exists(Path.Combine(folder, "RichClientServer.csproj")))
                    return folder;
            }
            throw new DirectoryNotFoundException("stubs/RichClientServer not found above " + AppDomain.CurrentDomain.BaseDirectory);
        }

        private static string Run(string arguments)
        {
            var info = new ProcessStartInfo("dotnet", arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // The test run's own MSBuild settings must not leak into this build.
            foreach (var name in new[] { "MSBuildExtensionsPath", "MSBUILD_EXE_PATH", "MSBuildSDKsPath", "MSBuildLoadMicrosoftTargetsReadOnly" })
                info.EnvironmentVariables.Remove(name);
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output.Result + error;
            }
        }
    }
}

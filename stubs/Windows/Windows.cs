// Stand-in for the Windows pieces the form commands: System.Management (WMI Win32_Service),
// System.ServiceProcess (ServiceController) and SQL Server's WMI provider
// (Microsoft.SqlServer.Management.Smo.Wmi, Sdk.Sfc.Urn), none of which work under Mono on Linux.
// Behind them is one table of this stand-in machine: its services (name, start mode, state) and each
// SQL Server instance's protocols, kept in the file IWOW_MACHINE names (default machine.txt in the
// working folder), seeded from machine.txt beside this assembly and written back on every change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace IWOWUtilities.Stubs
{
    internal static class Machine
    {
        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("IWOW_MACHINE") ?? "machine.txt";
                if (!File.Exists(path))
                    File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Machine).Assembly.Location), "machine.txt"), path);
                return path;
            }
        }

        internal static string[] Find(string kind, string key, string sub = null)
        {
            return File.ReadAllLines(FilePath).Select(l => l.Split('\t')).FirstOrDefault(f => Matches(f, kind, key, sub));
        }

        static bool Matches(string[] f, string kind, string key, string sub)
        {
            return f[0] == kind && string.Equals(f[1], key, StringComparison.OrdinalIgnoreCase) && (sub == null || string.Equals(f[2], sub, StringComparison.OrdinalIgnoreCase));
        }

        internal static IEnumerable<string[]> All(string kind)
        {
            return File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(f => f[0] == kind).ToList();
        }

        internal static void Set(string kind, string key, string sub, int field, string value)
        {
            string[] lines = File.ReadAllLines(FilePath);
            for (int i = 0; i < lines.Length; i++)
            {
                string[] f = lines[i].Split('\t');
                if (Matches(f, kind, key, sub))
                {
                    f[field] = value;
                    lines[i] = string.Join("\t", f);
                }
            }
            File.WriteAllLines(FilePath, lines);
        }
    }
}

namespace System.Management
{
    using IWOWUtilities.Stubs;

    public class ManagementPath
    {
        public ManagementPath(string path) { Path = path; }
        public string Path { get; }
    }

    public class ManagementObject
    {
        readonly string name;

        internal ManagementObject(string[] service) { name = service[1]; }

        public ManagementObject(ManagementPath path)
        {
            Match m = Regex.Match(path.Path, @"^Win32_Service\.Name='(.*)'$");
            // A service that is not in the table throws here, at construction. The real
            // ManagementObject binds lazily and reports a missing object only on first use.
            if (!m.Success || Machine.Find("service", m.Groups[1].Value) == null)
                throw new ManagementException("Not found");
            name = m.Groups[1].Value;
        }

        public object this[string property]
        {
            get
            {
                string[] f = Machine.Find("service", name);
                return property == "Name" ? f[1] : property == "StartMode" ? f[2] : property == "State" ? f[3] : null;
            }
        }

        public object InvokeMethod(string methodName, object[] args)
        {
            if (methodName != "ChangeStartMode")
                throw new ManagementException("Invalid method");
            // Any mode is stored as given and 0 is always returned. The real method checks the
            // mode, and afterwards StartMode reads back as Auto rather than the Automatic that was
            // passed in.
            Machine.Set("service", name, null, 2, Convert.ToString(args[0]));
            return 0;
        }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementClass
    {
        readonly string className;

        public ManagementClass(string path) { className = path; }

        public IEnumerable<ManagementObject> GetInstances()
        {
            if (className != "Win32_Service")
                throw new ManagementException("Invalid class");
            return Machine.All("service").Select(f => new ManagementObject(f)).ToList();
        }
    }
}

namespace System.ServiceProcess
{
    using IWOWUtilities.Stubs;

    public enum ServiceControllerStatus { Stopped = 1, StartPending, StopPending, Running, ContinuePending, PausePending, Paused }

    public class ServiceController
    {
        readonly string name;

        public ServiceController(string name) { this.name = name; }

        string[] Entry
        {
            get { return Machine.Find("service", name) ?? throw new InvalidOperationException("Service " + name + " was not found on computer '.'."); }
        }

        public ServiceControllerStatus Status
        {
            get { return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), Entry[3]); }
        }

        public void Start()
        {
            if (Entry[2] == "Disabled")
                throw new InvalidOperationException("Cannot start service " + name + " on computer '.'.");
            // The state becomes Running at once, so Status never shows StartPending. A running
            // service can also be started again without an exception, whereas the real
            // ServiceController throws InvalidOperationException.
            Machine.Set("service", name, null, 3, "Running");
        }
    }
}

namespace Microsoft.SqlServer.Management.Sdk.Sfc
{
    public class Urn
    {
        public Urn(string value) { Value = value; }
        public string Value { get; }
        public override string ToString() { return Value; }
    }
}

namespace Microsoft.SqlServer.Management.Smo.Wmi
{
    using IWOWUtilities.Stubs;
    using Microsoft.SqlServer.Management.Sdk.Sfc;

    public enum ServiceState { Unknown = 0, Stopped = 1, StartPending, StopPending, Running, ContinuePending, PausePending, Paused }

    public class ManagedComputer
    {
        public ManagedComputer() : this(Environment.MachineName) { }
        public ManagedComputer(string machineName) { Name = machineName; }
        public string Name { get; }

        public ServiceCollection Services
        {
            get { return new ServiceCollection(); }
        }

        public object GetSmoObject(Urn urn)
        {
            Match m = Regex.Match(urn.Value, @"/ServerInstance\[@Name='([^']*)'\]/ServerProtocol\[@Name='([^']*)'\]$");
            if (!m.Success || Machine.Find("protocol", m.Groups[1].Value, m.Groups[2].Value) == null)
                throw new ArgumentException("The object " + urn + " does not exist.");
            return new ServerProtocol(m.Groups[1].Value, m.Groups[2].Value);
        }
    }

    public class ServerProtocol
    {
        readonly string instance;

        internal ServerProtocol(string instance, string name)
        {
            this.instance = instance;
            Name = name;
            IsEnabled = bool.Parse(Machine.Find("protocol", instance, name)[3]);
        }

        public string Name { get; }
        public bool IsEnabled { get; set; }

        public void Alter()
        {
            Machine.Set("protocol", instance, Name, 3, IsEnabled.ToString());
        }
    }

    public class ServiceCollection : IEnumerable
    {
        public Service this[string name]
        {
            get { return Machine.Find("service", name) == null ? null : new Service(name); }
        }

        public IEnumerator GetEnumerator()
        {
            return Machine.All("service").Select(f => new Service(f[1])).GetEnumerator();
        }
    }

    public class Service
    {
        internal Service(string name)
        {
            Name = name;
            Refresh();
        }

        public string Name { get; }
        public ServiceState ServiceState { get; private set; }

        public void Refresh()
        {
            ServiceState = (ServiceState)Enum.Parse(typeof(ServiceState), Machine.Find("service", Name)[3]);
        }

        public void Stop()
        {
            // Stop and Start rewrite the stored state at once, with no pending state in between.
            Machine.Set("service", Name, null, 3, "Stopped");
        }

        public void Start()
        {
            Machine.Set("service", Name, null, 3, "Running");
        }
    }
}

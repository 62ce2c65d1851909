/*
 * Wraps the path of an assembly whose queue settings sit in a .config file next to it.
 * PrimaryValue and SecondaryValue reread that XML on every call and build the input queue, with an
 * optional audit child, and the error queue. FindTypes loads the assembly and lists its concrete
 * IMessage classes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using NServiceBus;

public sealed class PackageManifest
{
    private readonly string _path;

    public PackageManifest(string path)
    {
        _path = path;
    }

    public string PackageName()
    {
        return Path.GetFileNameWithoutExtension(_path);
    }

    public string FilePath()
    {
        return _path;
    }

    private XElement LoadConfiguration()
    {
        // The suffix goes after the full name, so "bin/App.exe" reads "bin/App.exe.config".
        return XDocument.Load(_path + ".config").Root;
    }

    public ManifestValue PrimaryValue()
    {
        var configuration = LoadConfiguration();
        // A missing MsmqTransportConfig element throws; a missing InputQueue attribute casts to
        // null and then fails in Parse.
        var value = ManifestValue.Parse((string)configuration.Element("MsmqTransportConfig").Attribute("InputQueue"), this, ManifestAttribute.NonError);
        // Only the first ForwardReceivedMessagesTo among UnicastBusConfig elements is used;
        // without one, no child is set.
        var audit = configuration.Elements("UnicastBusConfig").Attributes("ForwardReceivedMessagesTo").FirstOrDefault();
        if (audit != null)
        {
            value.SetChildValue(ManifestValue.Parse(audit.Value, this, ManifestAttribute.Audit));
        }
        return value;
    }

    public ManifestValue SecondaryValue()
    {
        return ManifestValue.Parse((string)LoadConfiguration().Element("MsmqTransportConfig").Attribute("ErrorQueue"), this, ManifestAttribute.Error);
    }

    public List<Type> FindTypes()
    {
        return Assembly.LoadFrom(_path).GetTypes()
            .Where(t => t.IsClass && !t.IsAbstract && typeof(IMessage).IsAssignableFrom(t))
            .ToList();
    }

    public override bool Equals(object obj)
    {
        var other = obj as PackageManifest;
        // Comparing full paths makes relative and absolute spellings of one file equal, and
        // GetHashCode hashes the same full path to stay consistent.
        return other != null && Path.GetFullPath(_path) == Path.GetFullPath(other._path);
    }

    public override int GetHashCode()
    {
        return Path.GetFullPath(_path).GetHashCode();
    }
}

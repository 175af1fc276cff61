// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Autodesk.Revit.DB
{
    // A shared-parameter file in Revit's plain-text format (tab-separated *META, *GROUP and *PARAM sections). Every
    // change is written to the file at once, as Revit does.
    public class DefinitionFile
    {
        private DefinitionFile(string filename)
        {
            Filename = filename;
            Groups = new DefinitionGroups(this);
        }

        public string Filename { get; }

        public DefinitionGroups Groups { get; }

        // Reads the file; an empty file is a new one; a file that is not in the format gives null.
        internal static DefinitionFile Open(string filename)
        {
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename)) return null;
            var file = new DefinitionFile(filename);
            var groupsById = new Dictionary<string, DefinitionGroup>();
            foreach (string raw in File.ReadAllLines(filename))
            {
                if (raw.Length == 0 || raw.StartsWith("#") || raw.StartsWith("*")) continue;
                string[] f = raw.Split('\t');
                switch (f[0])
                {
                    case "META":
                        break;
                    case "GROUP":
                        if (f.Length < 3) return null;
                        var g = new DefinitionGroup(file, f[2]);
                        groupsById[f[1]] = g;
                        file.Groups.Items.Add(g);
                        break;
                    case "PARAM":
                        if (f.Length < 6 || !Guid.TryParse(f[1], out Guid guid) || !groupsById.TryGetValue(f[5], out var owner)) return null;
                        owner.Definitions.Items.Add(new ExternalDefinition
                        {
                            GUID = guid,
                            Name = f[2],
                            Spec = SpecTypeId.FromFileType(f[3]),
                            Visible = f.Length <= 6 || f[6] != "0",
                            Description = f.Length > 7 ? f[7] : string.Empty,
                            UserModifiable = f.Length <= 8 || f[8] != "0",
                        });
                        break;
                    default:
                        return null;
                }
            }
            return file;
        }

        internal void Write()
        {
            var sb = new StringBuilder();
            sb.Append("# This is a Revit shared parameter file.\r\n");
            sb.Append("# Do not edit manually.\r\n");
            sb.Append("*META\tVERSION\tMINVERSION\r\n");
            sb.Append("META\t2\t1\r\n");
            sb.Append("*GROUP\tID\tNAME\r\n");
            for (int i = 0; i < Groups.Items.Count; i++)
                sb.Append("GROUP\t" + (i + 1) + "\t" + Groups.Items[i].Name + "\r\n");
            sb.Append("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\tHIDEWHENNOVALUE\r\n");
            for (int i = 0; i < Groups.Items.Count; i++)
                foreach (ExternalDefinition d in Groups.Items[i].Definitions.Items)
                    sb.Append("PARAM\t" + d.GUID.ToString("D") + "\t" + d.Name + "\t" + SpecTypeId.ToFileType(d.GetDataType()) + "\t\t" + (i + 1)
                        + "\t" + (d.Visible ? "1" : "0") + "\t" + d.Description + "\t" + (d.UserModifiable ? "1" : "0") + "\t0\r\n");
            File.WriteAllText(Filename, sb.ToString(), Encoding.Unicode);
        }
    }

    public class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        private readonly DefinitionFile _file;
        internal readonly List<DefinitionGroup> Items = new List<DefinitionGroup>();

        internal DefinitionGroups(DefinitionFile file) { _file = file; }

        public DefinitionGroup this[string name] => Items.FirstOrDefault(g => g.Name == name);

        public DefinitionGroup Create(string name)
        {
            if (this[name] != null) throw new Autodesk.Revit.Exceptions.ArgumentException("The group " + name + " exists already.");
            var group = new DefinitionGroup(_file, name);
            Items.Add(group);
            _file.Write();
            return group;
        }

        public IEnumerator<DefinitionGroup> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(DefinitionFile file, string name)
        {
            Name = name;
            Definitions = new Definitions(file);
        }

        public string Name { get; }

        public Definitions Definitions { get; }
    }

    public class Definitions : IEnumerable<Definition>
    {
        private readonly DefinitionFile _file;
        internal readonly List<ExternalDefinition> Items = new List<ExternalDefinition>();

        internal Definitions(DefinitionFile file)
        {
            _file = file;
        }

        public Definition this[string name] => Items.FirstOrDefault(d => d.Name == name);

        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            if (this[options.Name] != null)
                throw new Autodesk.Revit.Exceptions.ArgumentException("The group has a parameter named " + options.Name + " already.");
            Guid guid = options.GUID == Guid.Empty ? Guid.NewGuid() : options.GUID;
            if (_file.Groups.Any(g => g.Definitions.Items.Any(d => d.GUID == guid)))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The file has a parameter with the GUID " + guid + " already.");
            var definition = new ExternalDefinition
            {
                Name = options.Name,
                Spec = options.Type,
                GUID = guid,
                Description = options.Description ?? string.Empty,
                Visible = options.Visible,
                UserModifiable = options.UserModifiable,
            };
            Items.Add(definition);
            _file.Write();
            return definition;
        }

        public IEnumerator<Definition> GetEnumerator() => Items.Cast<Definition>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ForgeTypeId dataType)
        {
            Name = name;
            Type = dataType;
        }

        public string Name { get; set; }
        public ForgeTypeId Type { get; set; }
        public Guid GUID { get; set; } = Guid.Empty;
        public string Description { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
        public bool UserModifiable { get; set; } = true;
    }
}

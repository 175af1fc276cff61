/*
 * Reads semicolon-separated text files, decoded with a fixed code page, into mapping rows and IFC
 * schema entities, and generates C# source files that hold a static list of IFCSchemaEntity
 * initializers. Both loaders parse the same way: comment rows starting with '#' and short rows are
 * skipped, a row that throws is ignored, and a missing file or a parser-level failure returns
 * false. CreateIfcSchemaClass writes loaded entities out as source. ConvertIfcSchemaClass instead
 * walks the EntityTypeIFC4 enum and takes domain and description from IFCEntities.IFCSchema, so
 * that list must already hold the entities to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using Microsoft.VisualBasic.FileIO;
using System.Windows.Forms;


namespace RealLifeObjectMapping
{
    class IfcWorker
    {
        /// <summary>
        /// Code page shared by both loaders for decoding; 1252 is the Windows Western European code
        /// page.
        /// </summary>
        int Codepage { get; set; } = 1252;

        public IfcWorker()
        { }

        /// <summary>
        /// Fills items with one IFCMapItem per data row and returns true on success; on false,
        /// items still holds whatever rows were read before the failure.
        /// </summary>
        public bool LoadRLOM(string fullPath, out List<IFCMapItem> items)
        {
            items = new List<IFCMapItem>();

            if (!File.Exists(fullPath))
            { return false; }



            Encoding enc = Encoding.GetEncoding(Codepage);

            char delim = ';';
            string csvDelimiter = delim.ToString();

            using (TextFieldParser csvParser = new TextFieldParser(fullPath, enc))
            {

                csvParser.TextFieldType = FieldType.Delimited;
                // TextFieldParser keeps a quoted field together by default, so a semicolon inside
                // quotes does not split it.
                csvParser.Delimiters = new[] { csvDelimiter };

                try
                {
                    while (!csvParser.EndOfData)
                    {
                        try
                        {
                            string[] fields = csvParser.ReadFields();
                            if (fields.Count() < 2)
                            { continue; }

                            if (fields[0].StartsWith("#"))
                            {continue;  }

                            int numberOfColumns = fields.Count();

                            // A mapping row needs at least component, system and IFC type, so rows
                            // with two fields are dropped here even though they passed the earlier
                            // check.
                            if (numberOfColumns < 3)
                            { continue;  }

                            // A row "Wall;Structure;IfcWall;outer" gives Component "Wall", System
                            // "Structure", IFCType "IfcWall" and Comment "outer"; fields after the
                            // fourth are ignored.
                            IFCMapItem item = new IFCMapItem()
                            {
                                Component = fields[0],
                                System = fields[1],
                                IFCType = fields[2],
                            };
                            if (fields.Count() > 3)
                            { item.Comment = fields[3]; }

                            items.Add(item);
                        }
                        catch
                        {
                            //not able to parse a certain line
                        }
                    }
                }


                catch
                {
                    // Reached only when an exception escapes the per-row handler; items is
                    // returned as filled so far.
                    return false;
                }
            }
           
            return true;
        }


        /// <summary>
        /// Fills items with one IFCSchemaEntity per row of domain, code and optional description;
        /// it returns false if the file is missing or parsing fails outside a single row.
        /// </summary>
        public bool LoadIFCSchema(string fullPath, out List<IFCSchemaEntity> items)
        {
            items = new List<IFCSchemaEntity>();

            if (!File.Exists(fullPath))
            { return false; }


            Encoding enc = Encoding.GetEncoding(Codepage);

            char delim = ';';
            string csvDelimiter = delim.ToString();

            using (TextFieldParser csvParser = new TextFieldParser(fullPath, enc))
            {

                csvParser.TextFieldType = FieldType.Delimited;
                csvParser.Delimiters = new[] { csvDelimiter };
                

                try
                {
                    while (!csvParser.EndOfData)
                    {
                        try
                        {
                            string[] fields = csvParser.ReadFields();
                            if (fields.Count() < 2)
                            { continue; }

                            if (fields[0].StartsWith("#"))
                            { continue; }

                            // The description is taken only when the row has exactly three fields,
                            // so "Shared;IfcWall;Wall" keeps "Wall" while a four-field row gets an
                            // empty description.
                            string description = fields.Count() == 3 ? fields[2] : string.Empty;
                            
                            IFCSchemaEntity item = new IFCSchemaEntity()
                            {
                                Domain = fields[0],
                                Code = fields[1],
                                ShortDescription = description

                            };

                            items.Add(item);
                        }
                        catch
                        {
                            //not able to parse a certain line
                        }
                    }
                }


                catch
                {
                    return false;
                }
            
            }
            
            return true;

        }


        /// <summary>
        /// Writes a C# file declaring IFCEntities with a static IFCSchema list built from items,
        /// replacing any existing file at the fixed path.
        /// </summary>
        public void CreateIfcSchemaClass(List<IFCSchemaEntity> items)
        {
            string path = @"C:\Users\welvozo\Documents\Dev\TorteRia2022\ClassificationEditor\IFCSchema.cs";

            string str = "using System;\r\nusing System.Collections.Generic;\r\nusing System.Linq;\r\nusing System.Text;\r\n\r\nnamespace RealLifeObjectMapping\r\n{\r\n   /// <summary>\r\n   /// List of Entities\r\n   /// </summary>\r\n   public class IFCEntities\r\n   {";
            str += "public static List<IFCSchemaEntity> IFCSchema = new List<IFCSchemaEntity>() {\r\n";

            foreach (IFCSchemaEntity item in items)
            {
                // Quotes are removed so the description cannot end the generated string literal
                // early; Domain and Code are inserted unchanged.
                string shortDesc = item.ShortDescription.Replace("\"", "");
                str += "new IFCSchemaEntity{Domain=\"" + item.Domain + "\", Code= \"" + item.Code + "\", ShortDescription= \"" + shortDesc + "\", LongDescription= \"\"},\r\n";
            }

            // Closes the list initializer, then the class, then the namespace opened in the header
            // text.
            str += "};\r\n";
            str += "}\r\n";
            str += "\r\n}";

           File.WriteAllText(path, str);
        }

        /// <summary>
        /// Writes a C# file declaring RevitIFCEntities whose list has one entry per EntityTypeIFC4
        /// value, in the order Enum.GetValues returns them, which is by underlying value.
        /// </summary>
        public void ConvertIfcSchemaClass()
        {
            string path = @"C:\Dev\ClassificationEditor\RevitIFCSchema.cs";

            string str = "using System;\r\nusing System.Collections.Generic;\r\nusing System.Linq;\r\nusing System.Text;\r\n\r\nnamespace RealLifeObjectMapping\r\n{\r\n   /// <summary>\r\n   /// List of Entities supported by Revit\r\n   /// </summary>\r\n   public class RevitIFCEntities\r\n   {";
            str += "public static List<IFCSchemaEntity> IFCSchema = new List<IFCSchemaEntity>() {\r\n";

            List<EntityTypeIFC4> ifc4values = Enum.GetValues(typeof(EntityTypeIFC4)).Cast<EntityTypeIFC4>().ToList();

            string prev = "";

            foreach (EntityTypeIFC4 value in ifc4values)
            {
                string version = "IFC4";
                // Only the first underscore becomes a dot: a value named IfcWallType_STANDARD_X
                // turns into "IfcWallType.STANDARD_X".
                string ifc4value = ReplaceFirst(value.ToString(), "_", ".");

                string[] parts = ifc4value.Split('.');

                string cat = parts[0];
                // A trailing "Type" is dropped from the category so type entries look up the base
                // entity: "IfcWallType.STANDARD" is searched as "IfcWall.STANDARD"; a name with no
                // underscore keeps its full original name for the lookup.
                if (cat.EndsWith("Type"))
                {
                    cat = cat.Remove(cat.Length - 4, 4);
                    if (parts.Length> 1)
                    {
                        ifc4value = cat + "." + parts[1];
                    }
                }




                IFCSchemaEntity ifc = new IFCSchemaEntity();

                // The first entity whose Code matches supplies domain and description; the emitted
                // Code is still the dotted enum name with "Type" kept.
                IEnumerable<IFCSchemaEntity> candidates = IFCEntities.IFCSchema.Where(t => t.Code == ifc4value);

                string ifcCode = ReplaceFirst(value.ToString(), "_", ".");

                // Unmatched values fall into the "Default" domain and carry no description from
                // the lookup.
                if (!candidates.Any())
                {
                    ifc.Domain = "Default";
                    ifc.Code = ifcCode;
                    version = "IFC4";
                    ifc.Version = version;
                }
                else
                {
                    IFCSchemaEntity candidate = candidates.First();
                    ifc.Code = ifcCode;


                    ifc.Domain = candidate.Domain;
                    ifc.Version = version;
                    ifc.ShortDescription = candidate.ShortDescription;
                }

                if (ifc.Code != "")
                {
                    // A category header entry, whose Code is the part before the first dot, is
                    // written whenever the stripped category changes; because IfcWall and
                    // IfcWallType share the category "IfcWall", consecutive values of both share
                    // one header.
                    if (prev != cat)
                    {
                        str += "new IFCSchemaEntity{Domain=\"" + ifc.Domain + "\", Code= \"" + parts[0] + "\", ShortDescription= \"\", LongDescription= \"\"},\r\n";
                    }
                    prev = cat;
                    str += "new IFCSchemaEntity{Domain=\"" + ifc.Domain + "\", Code= \"" + ifc.Code + "\", ShortDescription= \"" + ifc.ShortDescription + "\", LongDescription= \"\"},\r\n";
                }
            }
            str += "};\r\n";
            str += "}\r\n";
            str += "\r\n}";

            File.WriteAllText(path, str);
        }

        /// <summary>
        /// Replace the first occurance of a certain string with a replacement
        /// </summary>
        /// <param name="text"></param>
        /// <param name="search"></param>
        /// <param name="replace"></param>
        /// <returns></returns>
        private string ReplaceFirst(string text, string search, string replace)
        {
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            // For text "A_B_C", search "_" and replace ".", pos is 1 and the result is "A.B_C".
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }
    }
}

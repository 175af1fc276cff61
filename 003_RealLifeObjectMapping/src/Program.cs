/*
 * Starts the Windows Forms application on the ClassificationMapping form. ParseDomains is a
 * separate routine that Main does not call: it reads a source CSV and prefixes each line with the
 * name of the domain file that mentions its code. Undotted lines are looked up in the .txt domain
 * files and the result is cached by code. Dotted lines reuse the domain cached for the part before
 * the first dot, so a parent line must come before its children.
 */
namespace RealLifeObjectMapping
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ClassificationMapping());
        }

        /// <summary>
        /// Writes "domain;line" for every source line whose domain can be found; lines without a
        /// domain are left out of the output.
        /// </summary>
        private static void ParseDomains()
        {
            string sourceFile = @"C:\Users\welvozo\Documents\04 Labs\IFC2023\POT\Source\IFC.csv";

            string[] domainFiles = Directory.GetFiles(@"C:\Users\welvozo\Documents\04 Labs\IFC2023\POT", "*.txt", SearchOption.TopDirectoryOnly);

            using (StreamWriter writer = new StreamWriter(@"C:\Users\welvozo\Documents\04 Labs\IFC2023\POT\IFCV1.csv"))
            {

                Dictionary<string, string> codeDictionary = new Dictionary<string, string>();

                using (StreamReader sr = new StreamReader(sourceFile))
                {
                    string line;

                    // Read lines from the file until the end of 
                    // the file is reached.
                    while ((line = sr.ReadLine()) != null)

                    {
                        if (line.Contains("."))
                        {
                            string[] parts = line.Split('.');


                            // The cache key is the first field of the parent line exactly as
                            // written, so "IfcWall.STANDARD;..." finds its domain only if a parent
                            // line's first field is exactly "IfcWall"; an unmatched or later
                            // parent drops the child.
                            if (codeDictionary.ContainsKey(parts[0]))
                            {
                                writer.WriteLine(codeDictionary[parts[0]] + ";" + line);

                            }
                        }
                        else
                        {
                            string justCode = line.Split(';')[0];


                            string lineCode = justCode.ToUpper().Trim();

                            string fileFound = "";

                            // Each undotted line rescans the domain files from the start, in the
                            // order Directory.GetFiles returned them, and the first file with a
                            // match wins.
                            foreach (string domainFile in domainFiles)
                            {

                                // Open the file and read it back.
                                using (StreamReader domainReader = new StreamReader(domainFile))
                                {
                                    string domainLine;
                                    while ((domainLine = domainReader.ReadLine()) != null)

                                    {

                                        string[] words = domainLine.Split(' ');

                                        if (words.Length < 2)
                                        { continue; }


                                        // Matching ignores case, surrounding spaces and quotes: a
                                        // second word "\"ifcwall\"" becomes "IFCWALL" and matches
                                        // the code IfcWall.
                                        string lineUp = words[1].ToUpper().Trim().Replace("\"", "");

                                        if (lineUp.Equals(lineCode))
                                        {
                                            // The domain is the file name without extension, so a
                                            // match in Shared.txt gives "Shared".
                                            fileFound = Path.GetFileNameWithoutExtension(domainFile);

                                            break;
                                        }
                                    }
                                }

                                if (!String.IsNullOrEmpty(fileFound))
                                {
                                    break;
                                }

                            }

                            // A code found in no file is neither cached nor written, so its dotted
                            // children are dropped too.
                            if (!String.IsNullOrEmpty(fileFound))
                            {
                                codeDictionary[justCode] = fileFound;
                                writer.WriteLine(fileFound + ";" + line);
                            }
                        }
                    }

                    sr.Close();
                }

                writer.Close();

            }
        }
    }
}

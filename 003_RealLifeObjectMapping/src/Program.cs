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

        private static void ParseDomains()
        {
            string randomfile = @"C:\Users\welvozo\Documents\04 Labs\IFC2023\POT\Source\IFC.csv";

            string[] domainFiles = Directory.GetFiles(@"C:\Users\welvozo\Documents\04 Labs\IFC2023\POT", "*.txt", SearchOption.TopDirectoryOnly);

            using (StreamWriter newTask = new StreamWriter(@"C:\Users\welvozo\Documents\04 Labs\IFC2023\POT\IFCV1.csv"))
            {

                Dictionary<string, string> codeDictionary = new Dictionary<string, string>();

                using (StreamReader sr = new StreamReader(randomfile))
                {
                    string line;

                    // Read lines from the file until the end of 
                    // the file is reached.
                    while ((line = sr.ReadLine()) != null)

                    {
                        if (line.Contains("."))
                        {
                            string[] kr = line.Split('.');


                            if (codeDictionary.ContainsKey(kr[0]))
                            {
                                newTask.WriteLine(codeDictionary[kr[0]] + ";" + line);

                            }
                        }
                        else
                        {
                            string justCode = line.Split(';')[0];


                            string lineCode = justCode.ToUpper().Trim();

                            string fileFound = "";

                            foreach (string url in domainFiles)
                            {

                                // Open the file and read it back.
                                using (StreamReader sr2 = new StreamReader(url))
                                {
                                    string line2;
                                    while ((line2 = sr2.ReadLine()) != null)

                                    {

                                        string[] resp = line2.Split(' ');

                                        if (resp.Length < 2)
                                        { continue; }


                                        string lineUp = resp[1].ToUpper().Trim().Replace("\"", "");

                                        if (lineUp.Equals(lineCode))
                                        {
                                            fileFound = Path.GetFileNameWithoutExtension(url);

                                            break;
                                        }
                                    }
                                }

                                if (!String.IsNullOrEmpty(fileFound))
                                {
                                    break;
                                }

                            }

                            if (!String.IsNullOrEmpty(fileFound))
                            {
                                codeDictionary[justCode] = fileFound;
                                newTask.WriteLine(fileFound + ";" + line);
                            }
                        }
                    }

                    sr.Close();
                }

                newTask.Close();

            }
        }
    }
}

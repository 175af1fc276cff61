/*
 * Writes a Revit shared-parameter file that declares a fixed catalogue of text parameters, each
 * with a predetermined GUID. CreateParameterFile merges two name-to-GUID tables and turns each
 * pair into a SharedParameterSpec. It passes that list to ModifySharedParams, which points the
 * Revit application at the target path, empties that file, opens it and has
 * CreateParametersInGroup write every definition into a single group. The application's previous
 * shared-parameter path is restored afterwards, whether or not writing succeeded. All names, GUID
 * strings and the group name come from StringLookup when the methods run, so the tables are
 * rebuilt on each call rather than kept as state.
 */
using System;
using System.Collections.Generic;
using CommonUtils;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.ApplicationServices;
using System.IO;
using System.Linq;

namespace CommonUtils
{
    /// <summary>
    /// CreateParameterFile depends only on its arguments and StringLookup, not on the instance
    /// fields, so one instance can write several files in turn. Each call temporarily changes the
    /// shared-parameter path of the Application it is given and restores it before returning or
    /// throwing. DRARELIO_GUIDs is public, so the main name-to-GUID table can be read without
    /// writing a file.
    /// </summary>
    public class ParameterFactory
    {
        /// <summary>
        /// Does no setup of its own. The field initialisers below run as part of every
        /// construction, including the StringLookup call that fills temFile.
        /// </summary>
        public ParameterFactory()
        {
        }

        /// <summary>
        /// Backing store for CodePage; every new instance starts with 1252.
        /// </summary>
        private int _CodePage = 1252;
        /// <summary>
        /// Has no access modifier, so the property is private to this class. The setter stores any
        /// int unchanged, with no range check.
        /// </summary>
        int CodePage
        {
            get => _CodePage;
            set { _CodePage = value; }
        }
        /// <summary>
        /// Filled by a StringLookup call once per instance, as the object is constructed. An
        /// exception from that lookup therefore surfaces from the constructor call rather than from
        /// a later method.
        /// </summary>
        string temFile = StringLookup.LookupString(7981);

        /// <summary>
        /// Writes the shared-parameter file with every parameter the add-in uses, as text parameters.
        /// </summary>
        public bool CreateParameterFile(Autodesk.Revit.ApplicationServices.Application app, string fileName)
        {
            // One spec per table entry, built fresh on each call, so nothing carries over from a
            // previously written file.
            List<SharedParameterSpec> definitions = new List<SharedParameterSpec>();
            // Concat appends the extra table after the main one without merging, so a name present
            // in both tables yields two specs. Within a single table, a repeated key would already
            // have thrown ArgumentException while that dictionary's initialiser ran. Example: 3
            // main entries and 2 extra entries give 5 specs, with the main ones enumerated first.
            foreach (KeyValuePair<string, Guid> p in DRARELIO_GUIDs().Concat(GetExtraGuids()))
            {
                // Every parameter gets the plain-text spec and an empty description. The Guid is
                // taken straight from the table, so a regenerated file declares each parameter
                // with the same identity as before.
                definitions.Add(new SharedParameterSpec { Name = p.Key, Guid = p.Value, Spec = SpecTypeId.String.Text, Description = string.Empty });
            }

            // Returns whatever ModifySharedParams returns. Any exception raised while emptying,
            // opening or filling the file passes through to the caller.
            return ModifySharedParams(app, definitions, fileName);
        }

        /// <summary>
        /// Redirects the application to fullFileName, rewrites that file from scratch with the
        /// given definitions, then restores the application's previous shared-parameter path.
        /// Revit's OpenSharedParameterFile takes no path and opens the file named by
        /// Application.SharedParametersFilename, which is why the path is swapped on the
        /// application itself.
        /// </summary>
        private bool ModifySharedParams(Autodesk.Revit.ApplicationServices.Application app, List<SharedParameterSpec> definitions, string fullFileName)
        {
            // Captured before the swap so the finally block can put the application's previous
            // setting back exactly as it was.
            string originalFullfileName = app.SharedParametersFilename;

            // Must happen before OpenSharedParameterFile, which reads this property to decide
            // which file to open. From here until the finally block runs, the application-wide
            // setting names the new file.
            app.SharedParametersFilename = fullFileName;
            // Everything after the swap sits inside try. A failure while emptying the file,
            // opening it or creating definitions still reaches the restore in finally, and the
            // exception then propagates to the caller instead of producing false.
            try
            {
                // recreate the empty file for shared parameters
                new StreamWriter(fullFileName, false).Close();

                // The file was emptied just before this call, so the opened file starts with no
                // groups or definitions and ends up holding only the specs passed in. Without that
                // truncation, content already in an existing file would be loaded and kept
                // alongside the new definitions.
                DefinitionFile spf = app.OpenSharedParameterFile();

                // Runs inside try, so if any single definition cannot be created, the
                // application's shared-parameter path is still restored.
                CreateParametersInGroup(spf, definitions);
            }
            finally
            {
                // restore the original shared parameter file
                app.SharedParametersFilename = originalFullfileName;
            }

            // Reached only when every step succeeded. Failures leave by exception, so a caller
            // sees either true or a thrown error.
            return true;
        }

        // create parameters

        private void CreateParametersInGroup(DefinitionFile spf, List<SharedParameterSpec> parameters)
        {
            List<ExternalDefinition> eds = new List<ExternalDefinition>();
            // The Groups indexer yields null when no group has that name, and ?? then creates it.
            // On the file freshly emptied by ModifySharedParams, the create branch is the one
            // taken. On a file that already had a group of that name, the existing group would be
            // reused instead. Both the lookup and the creation use the same StringLookup key, so
            // they always agree on the name.
            DefinitionGroup dg = spf.Groups[StringLookup.LookupString(24409)] ?? spf.Groups.Create(StringLookup.LookupString(24409));

            // Definitions are created in list order, so entries from the main table are written
            // before those from the extra table. A failure part-way leaves the earlier definitions
            // already created in the group.
            foreach (SharedParameterSpec p in parameters)
            {
                // Setting GUID pins the definition's identity to the table value instead of
                // letting Revit generate a new one. Elements that already carry a parameter with
                // that GUID therefore match the regenerated definition. Name and Spec come from
                // the spec object unchanged; Description is empty for every spec built by
                // CreateParameterFile.
                ExternalDefinitionCreationOptions opt = new ExternalDefinitionCreationOptions(p.Name, p.Spec) { GUID = p.Guid, Description = p.Description };

                // Create adds to dg, the single group resolved above, so every spec in the list
                // lands in that same group.
                eds.Add(dg.Definitions.Create(opt) as ExternalDefinition);
            }
        }

        /// <summary>
        /// Builds a new name-to-GUID dictionary on each call, so a caller can modify the result
        /// without affecting later calls. Each key and each GUID string comes from StringLookup.
        /// new Guid throws FormatException when a looked-up string is not in a GUID format, and a
        /// repeated key makes the initialiser throw ArgumentException. Either error therefore
        /// surfaces when this method runs, before any file is touched.
        /// </summary>
        public Dictionary<string, Guid> DRARELIO_GUIDs()
        {
           // The collection initialiser calls Add once per pair in the order written. Every pair
           // costs two lookups and one GUID parse, repeated on each call because nothing is
           // cached.
           return new Dictionary<string, Guid>
        {
            { StringLookup.LookupString(24404), new Guid(StringLookup.LookupString(24426)) },
        { StringLookup.LookupString(24463), new Guid(StringLookup.LookupString(24475)) },
        { StringLookup.LookupString(24496), new Guid(StringLookup.LookupString(24513)) },
        { StringLookup.LookupString(24550), new Guid(StringLookup.LookupString(24567)) },
        { StringLookup.LookupString(24108), new Guid(StringLookup.LookupString(24127)) },
        { StringLookup.LookupString(24148), new Guid(StringLookup.LookupString(24160)) },
        { StringLookup.LookupString(24197), new Guid(StringLookup.LookupString(24226)) },
        { StringLookup.LookupString(24263), new Guid(StringLookup.LookupString(24272)) },
        { StringLookup.LookupString(24309), new Guid(StringLookup.LookupString(23808)) },
        { StringLookup.LookupString(23845), new Guid(StringLookup.LookupString(23857)) },
        { StringLookup.LookupString(23894), new Guid(StringLookup.LookupString(23907)) },
        { StringLookup.LookupString(23960), new Guid(StringLookup.LookupString(23953)) },
        { StringLookup.LookupString(23990), new Guid(StringLookup.LookupString(24024)) },
        { StringLookup.LookupString(24061), new Guid(StringLookup.LookupString(23565)) },
        { StringLookup.LookupString(23586), new Guid(StringLookup.LookupString(23605)) },
        { StringLookup.LookupString(23658), new Guid(StringLookup.LookupString(23674)) },
        { StringLookup.LookupString(23711), new Guid(StringLookup.LookupString(23714)) },
        { StringLookup.LookupString(23751), new Guid(StringLookup.LookupString(23788)) },
        { StringLookup.LookupString(23297), new Guid(StringLookup.LookupString(23322)) },
        { StringLookup.LookupString(23359), new Guid(StringLookup.LookupString(23373)) },
        { StringLookup.LookupString(23394), new Guid(StringLookup.LookupString(23417)) },
        { StringLookup.LookupString(23454), new Guid(StringLookup.LookupString(23474)) },
        { StringLookup.LookupString(23511), new Guid(StringLookup.LookupString(23521)) },
        { StringLookup.LookupString(23046), new Guid(StringLookup.LookupString(23067)) },
        { StringLookup.LookupString(23088), new Guid(StringLookup.LookupString(23094)) },
        { StringLookup.LookupString(23147), new Guid(StringLookup.LookupString(23142)) },
        { StringLookup.LookupString(23195), new Guid(StringLookup.LookupString(23191)) },
        { StringLookup.LookupString(23244), new Guid(StringLookup.LookupString(23239)) },
        { StringLookup.LookupString(23292), new Guid(StringLookup.LookupString(23287)) },
        { StringLookup.LookupString(22828), new Guid(StringLookup.LookupString(22842)) },
        { StringLookup.LookupString(22879), new Guid(StringLookup.LookupString(22891)) },
        { StringLookup.LookupString(22912), new Guid(StringLookup.LookupString(22929)) },
        { StringLookup.LookupString(22966), new Guid(StringLookup.LookupString(23002)) },
        { StringLookup.LookupString(23039), new Guid(StringLookup.LookupString(22556)) },
        { StringLookup.LookupString(22577), new Guid(StringLookup.LookupString(22607)) },
        { StringLookup.LookupString(22628), new Guid(StringLookup.LookupString(22645)) },
        { StringLookup.LookupString(22698), new Guid(StringLookup.LookupString(22714)) },
        { StringLookup.LookupString(22751), new Guid(StringLookup.LookupString(22754)) },
        { StringLookup.LookupString(18183), new Guid(StringLookup.LookupString(18196)) },
        { StringLookup.LookupString(18249), new Guid(StringLookup.LookupString(18247)) },
        { StringLookup.LookupString(18300), new Guid(StringLookup.LookupString(18312)) },
        { StringLookup.LookupString(18349), new Guid(StringLookup.LookupString(18366)) },
        { StringLookup.LookupString(18387), new Guid(StringLookup.LookupString(18402)) },
        { StringLookup.LookupString(17927), new Guid(StringLookup.LookupString(17953)) },
        { StringLookup.LookupString(17990), new Guid(StringLookup.LookupString(18025)) },
        { StringLookup.LookupString(18062), new Guid(StringLookup.LookupString(18067)) },
        { StringLookup.LookupString(18120), new Guid(StringLookup.LookupString(18134)) },
        { StringLookup.LookupString(17675), new Guid(StringLookup.LookupString(17706)) },
        { StringLookup.LookupString(17743), new Guid(StringLookup.LookupString(17758)) },
        { StringLookup.LookupString(17779), new Guid(StringLookup.LookupString(17798)) },
        { StringLookup.LookupString(17851), new Guid(StringLookup.LookupString(17867)) },
        { StringLookup.LookupString(17888), new Guid(StringLookup.LookupString(17909)) },
        { StringLookup.LookupString(17450), new Guid(StringLookup.LookupString(17446)) },
        { StringLookup.LookupString(17499), new Guid(StringLookup.LookupString(17514)) },
        { StringLookup.LookupString(17551), new Guid(StringLookup.LookupString(17542)) },
        { StringLookup.LookupString(17595), new Guid(StringLookup.LookupString(17600)) },
        { StringLookup.LookupString(17637), new Guid(StringLookup.LookupString(17652)) },
        { StringLookup.LookupString(17193), new Guid(StringLookup.LookupString(17190)) },
        { StringLookup.LookupString(17243), new Guid(StringLookup.LookupString(17263)) },
        { StringLookup.LookupString(17284), new Guid(StringLookup.LookupString(17303)) },
        { StringLookup.LookupString(17356), new Guid(StringLookup.LookupString(17349)) },
        { StringLookup.LookupString(17402), new Guid(StringLookup.LookupString(17398)) },
        { StringLookup.LookupString(16939), new Guid(StringLookup.LookupString(16933)) },
        { StringLookup.LookupString(16986), new Guid(StringLookup.LookupString(16980)) },
        { StringLookup.LookupString(17033), new Guid(StringLookup.LookupString(17048)) },
        { StringLookup.LookupString(17085), new Guid(StringLookup.LookupString(17095)) },
        { StringLookup.LookupString(17148), new Guid(StringLookup.LookupString(16649)) },
        { StringLookup.LookupString(16686), new Guid(StringLookup.LookupString(16701)) },
        { StringLookup.LookupString(16722), new Guid(StringLookup.LookupString(16751)) },
        { StringLookup.LookupString(16772), new Guid(StringLookup.LookupString(16787)) },
        { StringLookup.LookupString(16840), new Guid(StringLookup.LookupString(16853)) },
        { StringLookup.LookupString(16394), new Guid(StringLookup.LookupString(16408)) },
        { StringLookup.LookupString(16445), new Guid(StringLookup.LookupString(16448)) },
        { StringLookup.LookupString(16485), new Guid(StringLookup.LookupString(16523)) },
        { StringLookup.LookupString(16544), new Guid(StringLookup.LookupString(16571)) },
        { StringLookup.LookupString(16592), new Guid(StringLookup.LookupString(16616)) },
        { StringLookup.LookupString(20237), new Guid(StringLookup.LookupString(20245)) },
        { StringLookup.LookupString(20298), new Guid(StringLookup.LookupString(20313)) },
        { StringLookup.LookupString(20350), new Guid(StringLookup.LookupString(20352)) },
        { StringLookup.LookupString(20389), new Guid(StringLookup.LookupString(20413)) },
        { StringLookup.LookupString(20434), new Guid(StringLookup.LookupString(20462)) },
        { StringLookup.LookupString(19971), new Guid(StringLookup.LookupString(19997)) },
        { StringLookup.LookupString(20018), new Guid(StringLookup.LookupString(20060)) },
        { StringLookup.LookupString(20081), new Guid(StringLookup.LookupString(20125)) },
        { StringLookup.LookupString(20146), new Guid(StringLookup.LookupString(20174)) },
        { StringLookup.LookupString(20195), new Guid(StringLookup.LookupString(20221)) },
        { StringLookup.LookupString(19730), new Guid(StringLookup.LookupString(19752)) },
        { StringLookup.LookupString(19789), new Guid(StringLookup.LookupString(19801)) },
        { StringLookup.LookupString(19838), new Guid(StringLookup.LookupString(19831)) },
        { StringLookup.LookupString(19884), new Guid(StringLookup.LookupString(19900)) },
        { StringLookup.LookupString(19921), new Guid(StringLookup.LookupString(19950)) },
        { StringLookup.LookupString(19459), new Guid(StringLookup.LookupString(19500)) },
        { StringLookup.LookupString(19521), new Guid(StringLookup.LookupString(19561)) },
        { StringLookup.LookupString(19598), new Guid(StringLookup.LookupString(19600)) },
        { StringLookup.LookupString(19637), new Guid(StringLookup.LookupString(19670)) },
        { StringLookup.LookupString(19211), new Guid(StringLookup.LookupString(19225)) },
        { StringLookup.LookupString(19262), new Guid(StringLookup.LookupString(19277)) },
        { StringLookup.LookupString(19298), new Guid(StringLookup.LookupString(19325)) },
        { StringLookup.LookupString(19346), new Guid(StringLookup.LookupString(19375)) },
        { StringLookup.LookupString(19396), new Guid(StringLookup.LookupString(19411)) },
        { StringLookup.LookupString(18952), new Guid(StringLookup.LookupString(18959)) },
        { StringLookup.LookupString(18980), new Guid(StringLookup.LookupString(19005)) },
        { StringLookup.LookupString(19026), new Guid(StringLookup.LookupString(19043)) },
        { StringLookup.LookupString(19096), new Guid(StringLookup.LookupString(19094)) },
        { StringLookup.LookupString(19147), new Guid(StringLookup.LookupString(19165)) },
        { StringLookup.LookupString(19186), new Guid(StringLookup.LookupString(18699)) },
        { StringLookup.LookupString(18720), new Guid(StringLookup.LookupString(18736)) },
        { StringLookup.LookupString(18773), new Guid(StringLookup.LookupString(18790)) },
        { StringLookup.LookupString(18843), new Guid(StringLookup.LookupString(18863)) },
        { StringLookup.LookupString(18884), new Guid(StringLookup.LookupString(18920)) },
        { StringLookup.LookupString(18445), new Guid(StringLookup.LookupString(18449)) },
        { StringLookup.LookupString(18486), new Guid(StringLookup.LookupString(18522)) },
        { StringLookup.LookupString(18559), new Guid(StringLookup.LookupString(18563)) },
        { StringLookup.LookupString(18616), new Guid(StringLookup.LookupString(18636)) },
        { StringLookup.LookupString(18657), new Guid(StringLookup.LookupString(18677)) },
        { StringLookup.LookupString(30506), new Guid(StringLookup.LookupString(30526)) },
        { StringLookup.LookupString(30547), new Guid(StringLookup.LookupString(30567)) },
        { StringLookup.LookupString(30620), new Guid(StringLookup.LookupString(30624)) },
        { StringLookup.LookupString(30661), new Guid(StringLookup.LookupString(30697)) },
        { StringLookup.LookupString(30222), new Guid(StringLookup.LookupString(30226)) },
        { StringLookup.LookupString(30263), new Guid(StringLookup.LookupString(30301)) },
        { StringLookup.LookupString(30322), new Guid(StringLookup.LookupString(30360)) },
        { StringLookup.LookupString(30397), new Guid(StringLookup.LookupString(30404)) },
        { StringLookup.LookupString(30457), new Guid(StringLookup.LookupString(29952)) },
        { StringLookup.LookupString(29989), new Guid(StringLookup.LookupString(30003)) },
        { StringLookup.LookupString(30056), new Guid(StringLookup.LookupString(30054)) },
        { StringLookup.LookupString(30107), new Guid(StringLookup.LookupString(30125)) },
        { StringLookup.LookupString(30146), new Guid(StringLookup.LookupString(30162)) },
        { StringLookup.LookupString(30199), new Guid(StringLookup.LookupString(29726)) },
        { StringLookup.LookupString(29747), new Guid(StringLookup.LookupString(29786)) },
        { StringLookup.LookupString(29823), new Guid(StringLookup.LookupString(29830)) },
        { StringLookup.LookupString(29883), new Guid(StringLookup.LookupString(29890)) },
        { StringLookup.LookupString(29927), new Guid(StringLookup.LookupString(29454)) },
        { StringLookup.LookupString(29475), new Guid(StringLookup.LookupString(29514)) },
        { StringLookup.LookupString(29551), new Guid(StringLookup.LookupString(29554)) },
        { StringLookup.LookupString(29591), new Guid(StringLookup.LookupString(29617)) },
        { StringLookup.LookupString(29654), new Guid(StringLookup.LookupString(29680)) },
        { StringLookup.LookupString(29205), new Guid(StringLookup.LookupString(29247)) },
        { StringLookup.LookupString(29268), new Guid(StringLookup.LookupString(29310)) },
        { StringLookup.LookupString(29331), new Guid(StringLookup.LookupString(29373)) },
        { StringLookup.LookupString(29394), new Guid(StringLookup.LookupString(29436)) },
        { StringLookup.LookupString(28945), new Guid(StringLookup.LookupString(28964)) },
        { StringLookup.LookupString(29017), new Guid(StringLookup.LookupString(29027)) },
        { StringLookup.LookupString(29080), new Guid(StringLookup.LookupString(29090)) },
        { StringLookup.LookupString(29127), new Guid(StringLookup.LookupString(29153)) },
        { StringLookup.LookupString(28678), new Guid(StringLookup.LookupString(28704)) },
        { StringLookup.LookupString(28741), new Guid(StringLookup.LookupString(28783)) },
        { StringLookup.LookupString(28804), new Guid(StringLookup.LookupString(28846)) },
        { StringLookup.LookupString(28867), new Guid(StringLookup.LookupString(28909)) },
        { StringLookup.LookupString(32514), new Guid(StringLookup.LookupString(32554)) },
        { StringLookup.LookupString(32591), new Guid(StringLookup.LookupString(32605)) },
        { StringLookup.LookupString(32626), new Guid(StringLookup.LookupString(32652)) },
        { StringLookup.LookupString(32673), new Guid(StringLookup.LookupString(32698)) },
        { StringLookup.LookupString(32735), new Guid(StringLookup.LookupString(32749)) },
        { StringLookup.LookupString(32258), new Guid(StringLookup.LookupString(32287)) },
        { StringLookup.LookupString(32308), new Guid(StringLookup.LookupString(32321)) },
        { StringLookup.LookupString(32358), new Guid(StringLookup.LookupString(32392)) },
        { StringLookup.LookupString(32429), new Guid(StringLookup.LookupString(32423)) },
        { StringLookup.LookupString(32476), new Guid(StringLookup.LookupString(32491)) },
        { StringLookup.LookupString(32000), new Guid(StringLookup.LookupString(32027)) },
        { StringLookup.LookupString(32048), new Guid(StringLookup.LookupString(32072)) },
        { StringLookup.LookupString(32109), new Guid(StringLookup.LookupString(32115)) },
        { StringLookup.LookupString(32168), new Guid(StringLookup.LookupString(32161)) },
        { StringLookup.LookupString(32198), new Guid(StringLookup.LookupString(32211)) },
        { StringLookup.LookupString(31752), new Guid(StringLookup.LookupString(31747)) },
        { StringLookup.LookupString(31800), new Guid(StringLookup.LookupString(31798)) },
        { StringLookup.LookupString(31851), new Guid(StringLookup.LookupString(31847)) },
        { StringLookup.LookupString(31900), new Guid(StringLookup.LookupString(31912)) },
        { StringLookup.LookupString(31949), new Guid(StringLookup.LookupString(31942)) },
        { StringLookup.LookupString(31995), new Guid(StringLookup.LookupString(31498)) },
        { StringLookup.LookupString(31535), new Guid(StringLookup.LookupString(31537)) },
        { StringLookup.LookupString(31574), new Guid(StringLookup.LookupString(31612)) },
        { StringLookup.LookupString(31633), new Guid(StringLookup.LookupString(31663)) },
        { StringLookup.LookupString(31684), new Guid(StringLookup.LookupString(31720)) },
        { StringLookup.LookupString(31245), new Guid(StringLookup.LookupString(31262)) },
        { StringLookup.LookupString(31283), new Guid(StringLookup.LookupString(31310)) },
        { StringLookup.LookupString(31331), new Guid(StringLookup.LookupString(31356)) },
        { StringLookup.LookupString(31377), new Guid(StringLookup.LookupString(31407)) },
        { StringLookup.LookupString(31428), new Guid(StringLookup.LookupString(31441)) },
        { StringLookup.LookupString(31478), new Guid(StringLookup.LookupString(30982)) },
        { StringLookup.LookupString(31035), new Guid(StringLookup.LookupString(31049)) },
        { StringLookup.LookupString(31086), new Guid(StringLookup.LookupString(31101)) },
        { StringLookup.LookupString(31122), new Guid(StringLookup.LookupString(31141)) },
        { StringLookup.LookupString(31194), new Guid(StringLookup.LookupString(31212)) },
        { StringLookup.LookupString(30721), new Guid(StringLookup.LookupString(30738)) },
        { StringLookup.LookupString(30775), new Guid(StringLookup.LookupString(30790)) },
        { StringLookup.LookupString(30843), new Guid(StringLookup.LookupString(30860)) },
        { StringLookup.LookupString(30881), new Guid(StringLookup.LookupString(30898)) },
        { StringLookup.LookupString(30935), new Guid(StringLookup.LookupString(30969)) },
        { StringLookup.LookupString(26398), new Guid(StringLookup.LookupString(26401)) },
        { StringLookup.LookupString(26438), new Guid(StringLookup.LookupString(26450)) },
        { StringLookup.LookupString(26487), new Guid(StringLookup.LookupString(26503)) },
        { StringLookup.LookupString(26556), new Guid(StringLookup.LookupString(26560)) },
        { StringLookup.LookupString(26597), new Guid(StringLookup.LookupString(26121)) },
        { StringLookup.LookupString(26158), new Guid(StringLookup.LookupString(26174)) },
        { StringLookup.LookupString(26195), new Guid(StringLookup.LookupString(26211)) },
        { StringLookup.LookupString(26264), new Guid(StringLookup.LookupString(26283)) },
        { StringLookup.LookupString(26304), new Guid(StringLookup.LookupString(26325)) },
        { StringLookup.LookupString(25866), new Guid(StringLookup.LookupString(25887)) },
        { StringLookup.LookupString(25908), new Guid(StringLookup.LookupString(25946)) },
        { StringLookup.LookupString(25983), new Guid(StringLookup.LookupString(25997)) },
        { StringLookup.LookupString(26018), new Guid(StringLookup.LookupString(26032)) },
        { StringLookup.LookupString(26069), new Guid(StringLookup.LookupString(26084)) },
        { StringLookup.LookupString(25625), new Guid(StringLookup.LookupString(25633)) },
        { StringLookup.LookupString(25670), new Guid(StringLookup.LookupString(25685)) },
        { StringLookup.LookupString(25738), new Guid(StringLookup.LookupString(25746)) },
        { StringLookup.LookupString(25783), new Guid(StringLookup.LookupString(25822)) },
        { StringLookup.LookupString(25843), new Guid(StringLookup.LookupString(25350)) },
        { StringLookup.LookupString(25403), new Guid(StringLookup.LookupString(25419)) },
        { StringLookup.LookupString(25440), new Guid(StringLookup.LookupString(25461)) },
        { StringLookup.LookupString(25514), new Guid(StringLookup.LookupString(25534)) },
        { StringLookup.LookupString(25555), new Guid(StringLookup.LookupString(25575)) },
        { StringLookup.LookupString(25116), new Guid(StringLookup.LookupString(25126)) },
        { StringLookup.LookupString(25179), new Guid(StringLookup.LookupString(25189)) },
        { StringLookup.LookupString(25242), new Guid(StringLookup.LookupString(25252)) },
        { StringLookup.LookupString(25305), new Guid(StringLookup.LookupString(25315)) },
        { StringLookup.LookupString(24856), new Guid(StringLookup.LookupString(24854)) },
        { StringLookup.LookupString(24907), new Guid(StringLookup.LookupString(24927)) },
        { StringLookup.LookupString(24948), new Guid(StringLookup.LookupString(24984)) },
        { StringLookup.LookupString(25021), new Guid(StringLookup.LookupString(25025)) },
        { StringLookup.LookupString(25062), new Guid(StringLookup.LookupString(24585)) },
        { StringLookup.LookupString(24622), new Guid(StringLookup.LookupString(24629)) },
        { StringLookup.LookupString(24682), new Guid(StringLookup.LookupString(24692)) },
        { StringLookup.LookupString(24745), new Guid(StringLookup.LookupString(24761)) },
        { StringLookup.LookupString(24798), new Guid(StringLookup.LookupString(24805)) },
        { StringLookup.LookupString(28442), new Guid(StringLookup.LookupString(28456)) },
        { StringLookup.LookupString(28493), new Guid(StringLookup.LookupString(28508)) },
        { StringLookup.LookupString(28529), new Guid(StringLookup.LookupString(28557)) },
        { StringLookup.LookupString(28578), new Guid(StringLookup.LookupString(28606)) },
        { StringLookup.LookupString(28627), new Guid(StringLookup.LookupString(28640)) },
        { StringLookup.LookupString(28165), new Guid(StringLookup.LookupString(28183)) },
        { StringLookup.LookupString(28236), new Guid(StringLookup.LookupString(28240)) },
        { StringLookup.LookupString(28277), new Guid(StringLookup.LookupString(28316)) },
        { StringLookup.LookupString(28337), new Guid(StringLookup.LookupString(28352)) },
        { StringLookup.LookupString(28389), new Guid(StringLookup.LookupString(28403)) },
        { StringLookup.LookupString(27944), new Guid(StringLookup.LookupString(27943)) },
        { StringLookup.LookupString(27996), new Guid(StringLookup.LookupString(27988)) },
        { StringLookup.LookupString(28041), new Guid(StringLookup.LookupString(28058)) },
        { StringLookup.LookupString(28095), new Guid(StringLookup.LookupString(28107)) },
        { StringLookup.LookupString(28128), new Guid(StringLookup.LookupString(28145)) },
        { StringLookup.LookupString(27670), new Guid(StringLookup.LookupString(27684)) },
        { StringLookup.LookupString(27737), new Guid(StringLookup.LookupString(27728)) },
        { StringLookup.LookupString(27765), new Guid(StringLookup.LookupString(27783)) },
        { StringLookup.LookupString(27836), new Guid(StringLookup.LookupString(27827)) },
        { StringLookup.LookupString(27880), new Guid(StringLookup.LookupString(27873)) },
        { StringLookup.LookupString(27398), new Guid(StringLookup.LookupString(27408)) },
        { StringLookup.LookupString(27445), new Guid(StringLookup.LookupString(27456)) },
        { StringLookup.LookupString(27493), new Guid(StringLookup.LookupString(27507)) },
        { StringLookup.LookupString(27560), new Guid(StringLookup.LookupString(27565)) },
        { StringLookup.LookupString(27586), new Guid(StringLookup.LookupString(27605)) },
        { StringLookup.LookupString(27146), new Guid(StringLookup.LookupString(27166)) },
        { StringLookup.LookupString(27187), new Guid(StringLookup.LookupString(27227)) },
        { StringLookup.LookupString(27248), new Guid(StringLookup.LookupString(27254)) },
        { StringLookup.LookupString(27307), new Guid(StringLookup.LookupString(27297)) },
        { StringLookup.LookupString(27334), new Guid(StringLookup.LookupString(27357)) },
        { StringLookup.LookupString(27378), new Guid(StringLookup.LookupString(26886)) },
        { StringLookup.LookupString(26939), new Guid(StringLookup.LookupString(26956)) },
        { StringLookup.LookupString(26977), new Guid(StringLookup.LookupString(26996)) },
        { StringLookup.LookupString(27049), new Guid(StringLookup.LookupString(27042)) },
        { StringLookup.LookupString(27079), new Guid(StringLookup.LookupString(27092)) },
        { StringLookup.LookupString(26633), new Guid(StringLookup.LookupString(26630)) },
        { StringLookup.LookupString(26683), new Guid(StringLookup.LookupString(26679)) },
        { StringLookup.LookupString(26732), new Guid(StringLookup.LookupString(26750)) },
        { StringLookup.LookupString(26771), new Guid(StringLookup.LookupString(26813)) },
        { StringLookup.LookupString(26834), new Guid(StringLookup.LookupString(26875)) },
        { StringLookup.LookupString(5904), new Guid(StringLookup.LookupString(5926)) },
        { StringLookup.LookupString(5979), new Guid(StringLookup.LookupString(5985)) },
        { StringLookup.LookupString(6022), new Guid(StringLookup.LookupString(6036)) },
        { StringLookup.LookupString(6089), new Guid(StringLookup.LookupString(6084)) },
        { StringLookup.LookupString(6137), new Guid(StringLookup.LookupString(6134)) },
        { StringLookup.LookupString(5675), new Guid(StringLookup.LookupString(5668)) },
        { StringLookup.LookupString(5721), new Guid(StringLookup.LookupString(5736)) },
        { StringLookup.LookupString(5773), new Guid(StringLookup.LookupString(5791)) },
        { StringLookup.LookupString(5812), new Guid(StringLookup.LookupString(5827)) },
        { StringLookup.LookupString(5880), new Guid(StringLookup.LookupString(5391)) },
        { StringLookup.LookupString(5412), new Guid(StringLookup.LookupString(5450)) },
        { StringLookup.LookupString(5487), new Guid(StringLookup.LookupString(5512)) },
        { StringLookup.LookupString(5549), new Guid(StringLookup.LookupString(5553)) },
        { StringLookup.LookupString(5590), new Guid(StringLookup.LookupString(5614)) },
        { StringLookup.LookupString(5123), new Guid(StringLookup.LookupString(5137)) },
        { StringLookup.LookupString(5174), new Guid(StringLookup.LookupString(5191)) },
        { StringLookup.LookupString(5244), new Guid(StringLookup.LookupString(5261)) },
        { StringLookup.LookupString(5282), new Guid(StringLookup.LookupString(5299)) },
        { StringLookup.LookupString(5352), new Guid(StringLookup.LookupString(5345)) },
        { StringLookup.LookupString(4870), new Guid(StringLookup.LookupString(4886)) },
        { StringLookup.LookupString(4939), new Guid(StringLookup.LookupString(4955)) }};
        }

        /// <summary>
        /// Second table, private and static, whose entries CreateParameterFile appends after those
        /// of DRARELIO_GUIDs. The same construction and failure rules apply: a bad GUID string
        /// raises FormatException and a repeated key raises ArgumentException. Because it is kept
        /// apart from the public table, its names are written to the shared-parameter file but are
        /// not returned to callers of DRARELIO_GUIDs.
        /// </summary>
        private static Dictionary<string, Guid> GetExtraGuids()
        {
           // Keys here are not checked against the main table, so a name shared by both only shows
           // up once the two are concatenated in CreateParameterFile.
           return new Dictionary<string, Guid>
        {
            { StringLookup.LookupString(4976), new Guid(StringLookup.LookupString(5000)) },
        { StringLookup.LookupString(5037), new Guid(StringLookup.LookupString(5052)) },
        { StringLookup.LookupString(5073), new Guid(StringLookup.LookupString(5112)) },
        { StringLookup.LookupString(4637), new Guid(StringLookup.LookupString(4628)) },
        { StringLookup.LookupString(4681), new Guid(StringLookup.LookupString(4696)) },
        { StringLookup.LookupString(4733), new Guid(StringLookup.LookupString(4745)) },
        { StringLookup.LookupString(4782), new Guid(StringLookup.LookupString(4796)) },
        { StringLookup.LookupString(4817), new Guid(StringLookup.LookupString(4836)) },
        { StringLookup.LookupString(4377), new Guid(StringLookup.LookupString(4399)) },
        { StringLookup.LookupString(4420), new Guid(StringLookup.LookupString(4458)) },
        { StringLookup.LookupString(4495), new Guid(StringLookup.LookupString(4501)) },
        { StringLookup.LookupString(4554), new Guid(StringLookup.LookupString(4560)) },
        { StringLookup.LookupString(4597), new Guid(StringLookup.LookupString(4123)) },
        { StringLookup.LookupString(4144), new Guid(StringLookup.LookupString(4166)) },
        { StringLookup.LookupString(4219), new Guid(StringLookup.LookupString(4225)) },
        { StringLookup.LookupString(4262), new Guid(StringLookup.LookupString(4300)) },
        { StringLookup.LookupString(4321), new Guid(StringLookup.LookupString(7944)) }};
        }

    }

    /// <summary>
    /// Plain data carrier from CreateParameterFile to CreateParametersInGroup, where one instance
    /// describes one shared-parameter definition to be written. Setting a property does no
    /// validation, so a null Name or Spec is passed as-is to ExternalDefinitionCreationOptions.
    /// </summary>
    public class SharedParameterSpec
    {
        /// <summary>
        /// Does nothing; CreateParameterFile fills all four properties through an object
        /// initialiser.
        /// </summary>
        public SharedParameterSpec()
        {
        }

        /// <summary>
        /// Becomes the definition name in the file. It is taken from a table key, so it is unique
        /// within one table but not necessarily across both.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Copied to the definition's Description; CreateParameterFile always sets it to the empty
        /// string.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Revit data type of the parameter, as a ForgeTypeId passed to
        /// ExternalDefinitionCreationOptions; CreateParameterFile always uses
        /// SpecTypeId.String.Text.
        /// </summary>
        public ForgeTypeId Spec { get; set; }

        /// <summary>
        /// Fixed identity assigned through ExternalDefinitionCreationOptions.GUID. It comes from a
        /// table value and is not checked here.
        /// </summary>
        public Guid Guid { get; set; }
    }
}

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
    public class ParameterFactory
    {
        public ParameterFactory()
        {
        }

        private int _CodePage = 1252;
        int CodePage
        {
            get => _CodePage;
            set { _CodePage = value; }
        }
        string temFile = StringLookup.ajz(7981);

        /// <summary>
        /// Writes the shared-parameter file with every parameter the add-in uses, as text parameters.
        /// </summary>
        public bool CreateParameterFile(Autodesk.Revit.ApplicationServices.Application app, string fileName)
        {
            List<SharedParameterSpec> definitions = new List<SharedParameterSpec>();
            foreach (KeyValuePair<string, Guid> p in DRARELIO_GUIDs().Concat(GetExtraGuids()))
            {
                definitions.Add(new SharedParameterSpec { Name = p.Key, Guid = p.Value, Spec = SpecTypeId.String.Text, Description = string.Empty });
            }

            return ModifySharedParams(app, definitions, fileName);
        }

        private bool ModifySharedParams(Autodesk.Revit.ApplicationServices.Application app, List<SharedParameterSpec> definitions, string fullFileName)
        {
            string originalFullfileName = app.SharedParametersFilename;

            app.SharedParametersFilename = fullFileName;
            try
            {
                // recreate the empty file for shared parameters
                new StreamWriter(fullFileName, false).Close();

                DefinitionFile spf = app.OpenSharedParameterFile();

                CreateParametersInGroup(spf, definitions);
            }
            finally
            {
                // restore the original shared parameter file
                app.SharedParametersFilename = originalFullfileName;
            }

            return true;
        }

        // create parameters

        private void CreateParametersInGroup(DefinitionFile spf, List<SharedParameterSpec> parameters)
        {
            List<ExternalDefinition> eds = new List<ExternalDefinition>();
            DefinitionGroup dg = spf.Groups[StringLookup.ajz(24409)] ?? spf.Groups.Create(StringLookup.ajz(24409));

            foreach (SharedParameterSpec p in parameters)
            {
                ExternalDefinitionCreationOptions opt = new ExternalDefinitionCreationOptions(p.Name, p.Spec) { GUID = p.Guid, Description = p.Description };

                eds.Add(dg.Definitions.Create(opt) as ExternalDefinition);
            }
        }

        public Dictionary<string, Guid> DRARELIO_GUIDs()
        {
           return new Dictionary<string, Guid>
        {
            { StringLookup.ajz(24404), new Guid(StringLookup.ajz(24426)) },
        { StringLookup.ajz(24463), new Guid(StringLookup.ajz(24475)) },
        { StringLookup.ajz(24496), new Guid(StringLookup.ajz(24513)) },
        { StringLookup.ajz(24550), new Guid(StringLookup.ajz(24567)) },
        { StringLookup.ajz(24108), new Guid(StringLookup.ajz(24127)) },
        { StringLookup.ajz(24148), new Guid(StringLookup.ajz(24160)) },
        { StringLookup.ajz(24197), new Guid(StringLookup.ajz(24226)) },
        { StringLookup.ajz(24263), new Guid(StringLookup.ajz(24272)) },
        { StringLookup.ajz(24309), new Guid(StringLookup.ajz(23808)) },
        { StringLookup.ajz(23845), new Guid(StringLookup.ajz(23857)) },
        { StringLookup.ajz(23894), new Guid(StringLookup.ajz(23907)) },
        { StringLookup.ajz(23960), new Guid(StringLookup.ajz(23953)) },
        { StringLookup.ajz(23990), new Guid(StringLookup.ajz(24024)) },
        { StringLookup.ajz(24061), new Guid(StringLookup.ajz(23565)) },
        { StringLookup.ajz(23586), new Guid(StringLookup.ajz(23605)) },
        { StringLookup.ajz(23658), new Guid(StringLookup.ajz(23674)) },
        { StringLookup.ajz(23711), new Guid(StringLookup.ajz(23714)) },
        { StringLookup.ajz(23751), new Guid(StringLookup.ajz(23788)) },
        { StringLookup.ajz(23297), new Guid(StringLookup.ajz(23322)) },
        { StringLookup.ajz(23359), new Guid(StringLookup.ajz(23373)) },
        { StringLookup.ajz(23394), new Guid(StringLookup.ajz(23417)) },
        { StringLookup.ajz(23454), new Guid(StringLookup.ajz(23474)) },
        { StringLookup.ajz(23511), new Guid(StringLookup.ajz(23521)) },
        { StringLookup.ajz(23046), new Guid(StringLookup.ajz(23067)) },
        { StringLookup.ajz(23088), new Guid(StringLookup.ajz(23094)) },
        { StringLookup.ajz(23147), new Guid(StringLookup.ajz(23142)) },
        { StringLookup.ajz(23195), new Guid(StringLookup.ajz(23191)) },
        { StringLookup.ajz(23244), new Guid(StringLookup.ajz(23239)) },
        { StringLookup.ajz(23292), new Guid(StringLookup.ajz(23287)) },
        { StringLookup.ajz(22828), new Guid(StringLookup.ajz(22842)) },
        { StringLookup.ajz(22879), new Guid(StringLookup.ajz(22891)) },
        { StringLookup.ajz(22912), new Guid(StringLookup.ajz(22929)) },
        { StringLookup.ajz(22966), new Guid(StringLookup.ajz(23002)) },
        { StringLookup.ajz(23039), new Guid(StringLookup.ajz(22556)) },
        { StringLookup.ajz(22577), new Guid(StringLookup.ajz(22607)) },
        { StringLookup.ajz(22628), new Guid(StringLookup.ajz(22645)) },
        { StringLookup.ajz(22698), new Guid(StringLookup.ajz(22714)) },
        { StringLookup.ajz(22751), new Guid(StringLookup.ajz(22754)) },
        { StringLookup.ajz(18183), new Guid(StringLookup.ajz(18196)) },
        { StringLookup.ajz(18249), new Guid(StringLookup.ajz(18247)) },
        { StringLookup.ajz(18300), new Guid(StringLookup.ajz(18312)) },
        { StringLookup.ajz(18349), new Guid(StringLookup.ajz(18366)) },
        { StringLookup.ajz(18387), new Guid(StringLookup.ajz(18402)) },
        { StringLookup.ajz(17927), new Guid(StringLookup.ajz(17953)) },
        { StringLookup.ajz(17990), new Guid(StringLookup.ajz(18025)) },
        { StringLookup.ajz(18062), new Guid(StringLookup.ajz(18067)) },
        { StringLookup.ajz(18120), new Guid(StringLookup.ajz(18134)) },
        { StringLookup.ajz(17675), new Guid(StringLookup.ajz(17706)) },
        { StringLookup.ajz(17743), new Guid(StringLookup.ajz(17758)) },
        { StringLookup.ajz(17779), new Guid(StringLookup.ajz(17798)) },
        { StringLookup.ajz(17851), new Guid(StringLookup.ajz(17867)) },
        { StringLookup.ajz(17888), new Guid(StringLookup.ajz(17909)) },
        { StringLookup.ajz(17450), new Guid(StringLookup.ajz(17446)) },
        { StringLookup.ajz(17499), new Guid(StringLookup.ajz(17514)) },
        { StringLookup.ajz(17551), new Guid(StringLookup.ajz(17542)) },
        { StringLookup.ajz(17595), new Guid(StringLookup.ajz(17600)) },
        { StringLookup.ajz(17637), new Guid(StringLookup.ajz(17652)) },
        { StringLookup.ajz(17193), new Guid(StringLookup.ajz(17190)) },
        { StringLookup.ajz(17243), new Guid(StringLookup.ajz(17263)) },
        { StringLookup.ajz(17284), new Guid(StringLookup.ajz(17303)) },
        { StringLookup.ajz(17356), new Guid(StringLookup.ajz(17349)) },
        { StringLookup.ajz(17402), new Guid(StringLookup.ajz(17398)) },
        { StringLookup.ajz(16939), new Guid(StringLookup.ajz(16933)) },
        { StringLookup.ajz(16986), new Guid(StringLookup.ajz(16980)) },
        { StringLookup.ajz(17033), new Guid(StringLookup.ajz(17048)) },
        { StringLookup.ajz(17085), new Guid(StringLookup.ajz(17095)) },
        { StringLookup.ajz(17148), new Guid(StringLookup.ajz(16649)) },
        { StringLookup.ajz(16686), new Guid(StringLookup.ajz(16701)) },
        { StringLookup.ajz(16722), new Guid(StringLookup.ajz(16751)) },
        { StringLookup.ajz(16772), new Guid(StringLookup.ajz(16787)) },
        { StringLookup.ajz(16840), new Guid(StringLookup.ajz(16853)) },
        { StringLookup.ajz(16394), new Guid(StringLookup.ajz(16408)) },
        { StringLookup.ajz(16445), new Guid(StringLookup.ajz(16448)) },
        { StringLookup.ajz(16485), new Guid(StringLookup.ajz(16523)) },
        { StringLookup.ajz(16544), new Guid(StringLookup.ajz(16571)) },
        { StringLookup.ajz(16592), new Guid(StringLookup.ajz(16616)) },
        { StringLookup.ajz(20237), new Guid(StringLookup.ajz(20245)) },
        { StringLookup.ajz(20298), new Guid(StringLookup.ajz(20313)) },
        { StringLookup.ajz(20350), new Guid(StringLookup.ajz(20352)) },
        { StringLookup.ajz(20389), new Guid(StringLookup.ajz(20413)) },
        { StringLookup.ajz(20434), new Guid(StringLookup.ajz(20462)) },
        { StringLookup.ajz(19971), new Guid(StringLookup.ajz(19997)) },
        { StringLookup.ajz(20018), new Guid(StringLookup.ajz(20060)) },
        { StringLookup.ajz(20081), new Guid(StringLookup.ajz(20125)) },
        { StringLookup.ajz(20146), new Guid(StringLookup.ajz(20174)) },
        { StringLookup.ajz(20195), new Guid(StringLookup.ajz(20221)) },
        { StringLookup.ajz(19730), new Guid(StringLookup.ajz(19752)) },
        { StringLookup.ajz(19789), new Guid(StringLookup.ajz(19801)) },
        { StringLookup.ajz(19838), new Guid(StringLookup.ajz(19831)) },
        { StringLookup.ajz(19884), new Guid(StringLookup.ajz(19900)) },
        { StringLookup.ajz(19921), new Guid(StringLookup.ajz(19950)) },
        { StringLookup.ajz(19459), new Guid(StringLookup.ajz(19500)) },
        { StringLookup.ajz(19521), new Guid(StringLookup.ajz(19561)) },
        { StringLookup.ajz(19598), new Guid(StringLookup.ajz(19600)) },
        { StringLookup.ajz(19637), new Guid(StringLookup.ajz(19670)) },
        { StringLookup.ajz(19211), new Guid(StringLookup.ajz(19225)) },
        { StringLookup.ajz(19262), new Guid(StringLookup.ajz(19277)) },
        { StringLookup.ajz(19298), new Guid(StringLookup.ajz(19325)) },
        { StringLookup.ajz(19346), new Guid(StringLookup.ajz(19375)) },
        { StringLookup.ajz(19396), new Guid(StringLookup.ajz(19411)) },
        { StringLookup.ajz(18952), new Guid(StringLookup.ajz(18959)) },
        { StringLookup.ajz(18980), new Guid(StringLookup.ajz(19005)) },
        { StringLookup.ajz(19026), new Guid(StringLookup.ajz(19043)) },
        { StringLookup.ajz(19096), new Guid(StringLookup.ajz(19094)) },
        { StringLookup.ajz(19147), new Guid(StringLookup.ajz(19165)) },
        { StringLookup.ajz(19186), new Guid(StringLookup.ajz(18699)) },
        { StringLookup.ajz(18720), new Guid(StringLookup.ajz(18736)) },
        { StringLookup.ajz(18773), new Guid(StringLookup.ajz(18790)) },
        { StringLookup.ajz(18843), new Guid(StringLookup.ajz(18863)) },
        { StringLookup.ajz(18884), new Guid(StringLookup.ajz(18920)) },
        { StringLookup.ajz(18445), new Guid(StringLookup.ajz(18449)) },
        { StringLookup.ajz(18486), new Guid(StringLookup.ajz(18522)) },
        { StringLookup.ajz(18559), new Guid(StringLookup.ajz(18563)) },
        { StringLookup.ajz(18616), new Guid(StringLookup.ajz(18636)) },
        { StringLookup.ajz(18657), new Guid(StringLookup.ajz(18677)) },
        { StringLookup.ajz(30506), new Guid(StringLookup.ajz(30526)) },
        { StringLookup.ajz(30547), new Guid(StringLookup.ajz(30567)) },
        { StringLookup.ajz(30620), new Guid(StringLookup.ajz(30624)) },
        { StringLookup.ajz(30661), new Guid(StringLookup.ajz(30697)) },
        { StringLookup.ajz(30222), new Guid(StringLookup.ajz(30226)) },
        { StringLookup.ajz(30263), new Guid(StringLookup.ajz(30301)) },
        { StringLookup.ajz(30322), new Guid(StringLookup.ajz(30360)) },
        { StringLookup.ajz(30397), new Guid(StringLookup.ajz(30404)) },
        { StringLookup.ajz(30457), new Guid(StringLookup.ajz(29952)) },
        { StringLookup.ajz(29989), new Guid(StringLookup.ajz(30003)) },
        { StringLookup.ajz(30056), new Guid(StringLookup.ajz(30054)) },
        { StringLookup.ajz(30107), new Guid(StringLookup.ajz(30125)) },
        { StringLookup.ajz(30146), new Guid(StringLookup.ajz(30162)) },
        { StringLookup.ajz(30199), new Guid(StringLookup.ajz(29726)) },
        { StringLookup.ajz(29747), new Guid(StringLookup.ajz(29786)) },
        { StringLookup.ajz(29823), new Guid(StringLookup.ajz(29830)) },
        { StringLookup.ajz(29883), new Guid(StringLookup.ajz(29890)) },
        { StringLookup.ajz(29927), new Guid(StringLookup.ajz(29454)) },
        { StringLookup.ajz(29475), new Guid(StringLookup.ajz(29514)) },
        { StringLookup.ajz(29551), new Guid(StringLookup.ajz(29554)) },
        { StringLookup.ajz(29591), new Guid(StringLookup.ajz(29617)) },
        { StringLookup.ajz(29654), new Guid(StringLookup.ajz(29680)) },
        { StringLookup.ajz(29205), new Guid(StringLookup.ajz(29247)) },
        { StringLookup.ajz(29268), new Guid(StringLookup.ajz(29310)) },
        { StringLookup.ajz(29331), new Guid(StringLookup.ajz(29373)) },
        { StringLookup.ajz(29394), new Guid(StringLookup.ajz(29436)) },
        { StringLookup.ajz(28945), new Guid(StringLookup.ajz(28964)) },
        { StringLookup.ajz(29017), new Guid(StringLookup.ajz(29027)) },
        { StringLookup.ajz(29080), new Guid(StringLookup.ajz(29090)) },
        { StringLookup.ajz(29127), new Guid(StringLookup.ajz(29153)) },
        { StringLookup.ajz(28678), new Guid(StringLookup.ajz(28704)) },
        { StringLookup.ajz(28741), new Guid(StringLookup.ajz(28783)) },
        { StringLookup.ajz(28804), new Guid(StringLookup.ajz(28846)) },
        { StringLookup.ajz(28867), new Guid(StringLookup.ajz(28909)) },
        { StringLookup.ajz(32514), new Guid(StringLookup.ajz(32554)) },
        { StringLookup.ajz(32591), new Guid(StringLookup.ajz(32605)) },
        { StringLookup.ajz(32626), new Guid(StringLookup.ajz(32652)) },
        { StringLookup.ajz(32673), new Guid(StringLookup.ajz(32698)) },
        { StringLookup.ajz(32735), new Guid(StringLookup.ajz(32749)) },
        { StringLookup.ajz(32258), new Guid(StringLookup.ajz(32287)) },
        { StringLookup.ajz(32308), new Guid(StringLookup.ajz(32321)) },
        { StringLookup.ajz(32358), new Guid(StringLookup.ajz(32392)) },
        { StringLookup.ajz(32429), new Guid(StringLookup.ajz(32423)) },
        { StringLookup.ajz(32476), new Guid(StringLookup.ajz(32491)) },
        { StringLookup.ajz(32000), new Guid(StringLookup.ajz(32027)) },
        { StringLookup.ajz(32048), new Guid(StringLookup.ajz(32072)) },
        { StringLookup.ajz(32109), new Guid(StringLookup.ajz(32115)) },
        { StringLookup.ajz(32168), new Guid(StringLookup.ajz(32161)) },
        { StringLookup.ajz(32198), new Guid(StringLookup.ajz(32211)) },
        { StringLookup.ajz(31752), new Guid(StringLookup.ajz(31747)) },
        { StringLookup.ajz(31800), new Guid(StringLookup.ajz(31798)) },
        { StringLookup.ajz(31851), new Guid(StringLookup.ajz(31847)) },
        { StringLookup.ajz(31900), new Guid(StringLookup.ajz(31912)) },
        { StringLookup.ajz(31949), new Guid(StringLookup.ajz(31942)) },
        { StringLookup.ajz(31995), new Guid(StringLookup.ajz(31498)) },
        { StringLookup.ajz(31535), new Guid(StringLookup.ajz(31537)) },
        { StringLookup.ajz(31574), new Guid(StringLookup.ajz(31612)) },
        { StringLookup.ajz(31633), new Guid(StringLookup.ajz(31663)) },
        { StringLookup.ajz(31684), new Guid(StringLookup.ajz(31720)) },
        { StringLookup.ajz(31245), new Guid(StringLookup.ajz(31262)) },
        { StringLookup.ajz(31283), new Guid(StringLookup.ajz(31310)) },
        { StringLookup.ajz(31331), new Guid(StringLookup.ajz(31356)) },
        { StringLookup.ajz(31377), new Guid(StringLookup.ajz(31407)) },
        { StringLookup.ajz(31428), new Guid(StringLookup.ajz(31441)) },
        { StringLookup.ajz(31478), new Guid(StringLookup.ajz(30982)) },
        { StringLookup.ajz(31035), new Guid(StringLookup.ajz(31049)) },
        { StringLookup.ajz(31086), new Guid(StringLookup.ajz(31101)) },
        { StringLookup.ajz(31122), new Guid(StringLookup.ajz(31141)) },
        { StringLookup.ajz(31194), new Guid(StringLookup.ajz(31212)) },
        { StringLookup.ajz(30721), new Guid(StringLookup.ajz(30738)) },
        { StringLookup.ajz(30775), new Guid(StringLookup.ajz(30790)) },
        { StringLookup.ajz(30843), new Guid(StringLookup.ajz(30860)) },
        { StringLookup.ajz(30881), new Guid(StringLookup.ajz(30898)) },
        { StringLookup.ajz(30935), new Guid(StringLookup.ajz(30969)) },
        { StringLookup.ajz(26398), new Guid(StringLookup.ajz(26401)) },
        { StringLookup.ajz(26438), new Guid(StringLookup.ajz(26450)) },
        { StringLookup.ajz(26487), new Guid(StringLookup.ajz(26503)) },
        { StringLookup.ajz(26556), new Guid(StringLookup.ajz(26560)) },
        { StringLookup.ajz(26597), new Guid(StringLookup.ajz(26121)) },
        { StringLookup.ajz(26158), new Guid(StringLookup.ajz(26174)) },
        { StringLookup.ajz(26195), new Guid(StringLookup.ajz(26211)) },
        { StringLookup.ajz(26264), new Guid(StringLookup.ajz(26283)) },
        { StringLookup.ajz(26304), new Guid(StringLookup.ajz(26325)) },
        { StringLookup.ajz(25866), new Guid(StringLookup.ajz(25887)) },
        { StringLookup.ajz(25908), new Guid(StringLookup.ajz(25946)) },
        { StringLookup.ajz(25983), new Guid(StringLookup.ajz(25997)) },
        { StringLookup.ajz(26018), new Guid(StringLookup.ajz(26032)) },
        { StringLookup.ajz(26069), new Guid(StringLookup.ajz(26084)) },
        { StringLookup.ajz(25625), new Guid(StringLookup.ajz(25633)) },
        { StringLookup.ajz(25670), new Guid(StringLookup.ajz(25685)) },
        { StringLookup.ajz(25738), new Guid(StringLookup.ajz(25746)) },
        { StringLookup.ajz(25783), new Guid(StringLookup.ajz(25822)) },
        { StringLookup.ajz(25843), new Guid(StringLookup.ajz(25350)) },
        { StringLookup.ajz(25403), new Guid(StringLookup.ajz(25419)) },
        { StringLookup.ajz(25440), new Guid(StringLookup.ajz(25461)) },
        { StringLookup.ajz(25514), new Guid(StringLookup.ajz(25534)) },
        { StringLookup.ajz(25555), new Guid(StringLookup.ajz(25575)) },
        { StringLookup.ajz(25116), new Guid(StringLookup.ajz(25126)) },
        { StringLookup.ajz(25179), new Guid(StringLookup.ajz(25189)) },
        { StringLookup.ajz(25242), new Guid(StringLookup.ajz(25252)) },
        { StringLookup.ajz(25305), new Guid(StringLookup.ajz(25315)) },
        { StringLookup.ajz(24856), new Guid(StringLookup.ajz(24854)) },
        { StringLookup.ajz(24907), new Guid(StringLookup.ajz(24927)) },
        { StringLookup.ajz(24948), new Guid(StringLookup.ajz(24984)) },
        { StringLookup.ajz(25021), new Guid(StringLookup.ajz(25025)) },
        { StringLookup.ajz(25062), new Guid(StringLookup.ajz(24585)) },
        { StringLookup.ajz(24622), new Guid(StringLookup.ajz(24629)) },
        { StringLookup.ajz(24682), new Guid(StringLookup.ajz(24692)) },
        { StringLookup.ajz(24745), new Guid(StringLookup.ajz(24761)) },
        { StringLookup.ajz(24798), new Guid(StringLookup.ajz(24805)) },
        { StringLookup.ajz(28442), new Guid(StringLookup.ajz(28456)) },
        { StringLookup.ajz(28493), new Guid(StringLookup.ajz(28508)) },
        { StringLookup.ajz(28529), new Guid(StringLookup.ajz(28557)) },
        { StringLookup.ajz(28578), new Guid(StringLookup.ajz(28606)) },
        { StringLookup.ajz(28627), new Guid(StringLookup.ajz(28640)) },
        { StringLookup.ajz(28165), new Guid(StringLookup.ajz(28183)) },
        { StringLookup.ajz(28236), new Guid(StringLookup.ajz(28240)) },
        { StringLookup.ajz(28277), new Guid(StringLookup.ajz(28316)) },
        { StringLookup.ajz(28337), new Guid(StringLookup.ajz(28352)) },
        { StringLookup.ajz(28389), new Guid(StringLookup.ajz(28403)) },
        { StringLookup.ajz(27944), new Guid(StringLookup.ajz(27943)) },
        { StringLookup.ajz(27996), new Guid(StringLookup.ajz(27988)) },
        { StringLookup.ajz(28041), new Guid(StringLookup.ajz(28058)) },
        { StringLookup.ajz(28095), new Guid(StringLookup.ajz(28107)) },
        { StringLookup.ajz(28128), new Guid(StringLookup.ajz(28145)) },
        { StringLookup.ajz(27670), new Guid(StringLookup.ajz(27684)) },
        { StringLookup.ajz(27737), new Guid(StringLookup.ajz(27728)) },
        { StringLookup.ajz(27765), new Guid(StringLookup.ajz(27783)) },
        { StringLookup.ajz(27836), new Guid(StringLookup.ajz(27827)) },
        { StringLookup.ajz(27880), new Guid(StringLookup.ajz(27873)) },
        { StringLookup.ajz(27398), new Guid(StringLookup.ajz(27408)) },
        { StringLookup.ajz(27445), new Guid(StringLookup.ajz(27456)) },
        { StringLookup.ajz(27493), new Guid(StringLookup.ajz(27507)) },
        { StringLookup.ajz(27560), new Guid(StringLookup.ajz(27565)) },
        { StringLookup.ajz(27586), new Guid(StringLookup.ajz(27605)) },
        { StringLookup.ajz(27146), new Guid(StringLookup.ajz(27166)) },
        { StringLookup.ajz(27187), new Guid(StringLookup.ajz(27227)) },
        { StringLookup.ajz(27248), new Guid(StringLookup.ajz(27254)) },
        { StringLookup.ajz(27307), new Guid(StringLookup.ajz(27297)) },
        { StringLookup.ajz(27334), new Guid(StringLookup.ajz(27357)) },
        { StringLookup.ajz(27378), new Guid(StringLookup.ajz(26886)) },
        { StringLookup.ajz(26939), new Guid(StringLookup.ajz(26956)) },
        { StringLookup.ajz(26977), new Guid(StringLookup.ajz(26996)) },
        { StringLookup.ajz(27049), new Guid(StringLookup.ajz(27042)) },
        { StringLookup.ajz(27079), new Guid(StringLookup.ajz(27092)) },
        { StringLookup.ajz(26633), new Guid(StringLookup.ajz(26630)) },
        { StringLookup.ajz(26683), new Guid(StringLookup.ajz(26679)) },
        { StringLookup.ajz(26732), new Guid(StringLookup.ajz(26750)) },
        { StringLookup.ajz(26771), new Guid(StringLookup.ajz(26813)) },
        { StringLookup.ajz(26834), new Guid(StringLookup.ajz(26875)) },
        { StringLookup.ajz(5904), new Guid(StringLookup.ajz(5926)) },
        { StringLookup.ajz(5979), new Guid(StringLookup.ajz(5985)) },
        { StringLookup.ajz(6022), new Guid(StringLookup.ajz(6036)) },
        { StringLookup.ajz(6089), new Guid(StringLookup.ajz(6084)) },
        { StringLookup.ajz(6137), new Guid(StringLookup.ajz(6134)) },
        { StringLookup.ajz(5675), new Guid(StringLookup.ajz(5668)) },
        { StringLookup.ajz(5721), new Guid(StringLookup.ajz(5736)) },
        { StringLookup.ajz(5773), new Guid(StringLookup.ajz(5791)) },
        { StringLookup.ajz(5812), new Guid(StringLookup.ajz(5827)) },
        { StringLookup.ajz(5880), new Guid(StringLookup.ajz(5391)) },
        { StringLookup.ajz(5412), new Guid(StringLookup.ajz(5450)) },
        { StringLookup.ajz(5487), new Guid(StringLookup.ajz(5512)) },
        { StringLookup.ajz(5549), new Guid(StringLookup.ajz(5553)) },
        { StringLookup.ajz(5590), new Guid(StringLookup.ajz(5614)) },
        { StringLookup.ajz(5123), new Guid(StringLookup.ajz(5137)) },
        { StringLookup.ajz(5174), new Guid(StringLookup.ajz(5191)) },
        { StringLookup.ajz(5244), new Guid(StringLookup.ajz(5261)) },
        { StringLookup.ajz(5282), new Guid(StringLookup.ajz(5299)) },
        { StringLookup.ajz(5352), new Guid(StringLookup.ajz(5345)) },
        { StringLookup.ajz(4870), new Guid(StringLookup.ajz(4886)) },
        { StringLookup.ajz(4939), new Guid(StringLookup.ajz(4955)) }};
        }

        private static Dictionary<string, Guid> GetExtraGuids()
        {
           return new Dictionary<string, Guid>
        {
            { StringLookup.ajz(4976), new Guid(StringLookup.ajz(5000)) },
        { StringLookup.ajz(5037), new Guid(StringLookup.ajz(5052)) },
        { StringLookup.ajz(5073), new Guid(StringLookup.ajz(5112)) },
        { StringLookup.ajz(4637), new Guid(StringLookup.ajz(4628)) },
        { StringLookup.ajz(4681), new Guid(StringLookup.ajz(4696)) },
        { StringLookup.ajz(4733), new Guid(StringLookup.ajz(4745)) },
        { StringLookup.ajz(4782), new Guid(StringLookup.ajz(4796)) },
        { StringLookup.ajz(4817), new Guid(StringLookup.ajz(4836)) },
        { StringLookup.ajz(4377), new Guid(StringLookup.ajz(4399)) },
        { StringLookup.ajz(4420), new Guid(StringLookup.ajz(4458)) },
        { StringLookup.ajz(4495), new Guid(StringLookup.ajz(4501)) },
        { StringLookup.ajz(4554), new Guid(StringLookup.ajz(4560)) },
        { StringLookup.ajz(4597), new Guid(StringLookup.ajz(4123)) },
        { StringLookup.ajz(4144), new Guid(StringLookup.ajz(4166)) },
        { StringLookup.ajz(4219), new Guid(StringLookup.ajz(4225)) },
        { StringLookup.ajz(4262), new Guid(StringLookup.ajz(4300)) },
        { StringLookup.ajz(4321), new Guid(StringLookup.ajz(7944)) }};
        }

    }

    public class SharedParameterSpec
    {
        public SharedParameterSpec()
        {
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public ForgeTypeId Spec { get; set; }

        public Guid Guid { get; set; }
    }
}

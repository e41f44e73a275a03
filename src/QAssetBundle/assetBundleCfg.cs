/*
 * Holds asset names as string constants, grouped by bundle. Each class carries a BundleName plus
 * one constant per asset in that bundle, and a caller names an asset by the pair, as in
 * Home.BundleName with Home.HOME_ICON1. A class name is its BundleName with the first letter
 * upper-cased and hyphens or spaces turned into underscores. An asset constant is its value
 * upper-cased the same way. No value holds an upper-case Latin letter, and the classes have
 * nothing but constants, so there is no shared state and no call order to keep.
 */
namespace QAssetBundle
{
    /// <summary>
    /// The guidepre numbers are sparse: 1, 7 through 11, 35 and 246. A name built as "guidepre_"
    /// plus a number exists only for those eight, so "guidepre_2" or "guidepre_12" has no constant
    /// here.
    /// </summary>
    public class Guide
    {
        /// <summary>
        /// As const fields, these strings are copied into each compiled caller, so a changed value
        /// reaches another assembly only once that assembly is rebuilt. Being const also lets them
        /// serve as switch case labels and attribute arguments.
        /// </summary>
        public const string BundleName = "guide";
        public const string GUIDELAYER = "guidelayer";
        public const string GUIDEPRE_1 = "guidepre_1";
        public const string GUIDEPRE_7 = "guidepre_7";
        public const string GUIDEPRE_8 = "guidepre_8";
        public const string GUIDEPRE_9 = "guidepre_9";
        public const string GUIDEPRE_10 = "guidepre_10";
        public const string GUIDEPRE_11 = "guidepre_11";
        public const string GUIDEPRE_35 = "guidepre_35";
        public const string GUIDEPRE_246 = "guidepre_246";
        public const string GUIDESPINE = "guidespine";
        public const string GUIDETXT = "guidetxt";
        public const string WORDHAND = "wordhand";
    }

    /// <summary>
    /// bodygirl0 to bodygirl6 use the same seven indexes, 0 to 6, as girl0 to girl6 in Headicon, so
    /// one index selects a name from each class. For index 3 that gives "bodygirl3" and "girl3";
    /// index 7 has a constant in neither class.
    /// </summary>
    public class Halfbodyicon
    {
        public const string BundleName = "halfbodyicon";
        public const string BODYGIRL0 = "bodygirl0";
        public const string BODYGIRL1 = "bodygirl1";
        public const string BODYGIRL2 = "bodygirl2";
        public const string BODYGIRL3 = "bodygirl3";
        public const string BODYGIRL4 = "bodygirl4";
        public const string BODYGIRL5 = "bodygirl5";
        public const string BODYGIRL6 = "bodygirl6";
    }

    /// <summary>
    /// A bundle can hold a single name, and that name need not echo the bundle name: here the
    /// bundle "hang" holds "guaji_icon1".
    /// </summary>
    public class Hang
    {
        public const string BundleName = "hang";
        public const string GUAJI_ICON1 = "guaji_icon1";
    }

    /// <summary>
    /// Each class whose bundle name ends in _prefab holds exactly one name, which is the bundle
    /// name with that suffix cut, so "hangwindow_prefab" yields "hangwindow". The _shader, _mat,
    /// _png and _cginc classes below follow the same rule.
    /// </summary>
    public class Hangwindow_prefab
    {
        public const string BundleName = "hangwindow_prefab";
        public const string HANGWINDOW = "hangwindow";
    }

    /// <summary>
    /// Its seven names cover the same 0 to 6 range as Halfbodyicon. A girl7 added here without a
    /// bodygirl7 there would leave index 7 present in only one of the two classes.
    /// </summary>
    public class Headicon
    {
        public const string BundleName = "headicon";
        public const string GIRL0 = "girl0";
        public const string GIRL1 = "girl1";
        public const string GIRL2 = "girl2";
        public const string GIRL3 = "girl3";
        public const string GIRL4 = "girl4";
        public const string GIRL5 = "girl5";
        public const string GIRL6 = "girl6";
    }

    /// <summary>
    /// home_chenghao1 to home_chenghao11 run without gaps, so "home_chenghao" plus any number from
    /// 1 to 11 is present, while 0 or 12 is not. The di, icon and icondi names form separate
    /// numbered runs of 3, 7 and 1.
    /// </summary>
    public class Home
    {
        public const string BundleName = "home";
        public const string HOME_BIAOQIAN = "home_biaoqian";
        public const string HOME_CHENGHAO1 = "home_chenghao1";
        public const string HOME_CHENGHAO2 = "home_chenghao2";
        public const string HOME_CHENGHAO3 = "home_chenghao3";
        public const string HOME_CHENGHAO4 = "home_chenghao4";
        public const string HOME_CHENGHAO5 = "home_chenghao5";
        public const string HOME_CHENGHAO6 = "home_chenghao6";
        public const string HOME_CHENGHAO7 = "home_chenghao7";
        public const string HOME_CHENGHAO8 = "home_chenghao8";
        public const string HOME_CHENGHAO9 = "home_chenghao9";
        public const string HOME_CHENGHAO10 = "home_chenghao10";
        public const string HOME_CHENGHAO11 = "home_chenghao11";
        public const string HOME_DI1 = "home_di1";
        public const string HOME_DI2 = "home_di2";
        public const string HOME_DI3 = "home_di3";
        public const string HOME_ICON1 = "home_icon1";
        public const string HOME_ICON2 = "home_icon2";
        public const string HOME_ICON3 = "home_icon3";
        public const string HOME_ICON4 = "home_icon4";
        public const string HOME_ICON5 = "home_icon5";
        public const string HOME_ICON6 = "home_icon6";
        public const string HOME_ICON7 = "home_icon7";
        public const string HOME_ICONDI1 = "home_icondi1";
        public const string HOME_WENHAO = "home_wenhao";
    }

    /// <summary>
    /// The four names share the stem jingying and differ only by the suffixes _atlas, _material and
    /// _skeletondata, so one part's name follows from another by swapping the suffix. Spine's
    /// ef_yindao names repeat this pattern.
    /// </summary>
    public class It精英
    {
        /// <summary>
        /// This bundle name is the same string, "it精英", as the asset constant
        /// Lobbyprofessionsicon.IT精英; what each means depends only on which half of the pair it
        /// fills.
        /// </summary>
        public const string BundleName = "it精英";
        public const string JINGYING = "jingying";
        public const string JINGYING_ATLAS = "jingying_atlas";
        public const string JINGYING_MATERIAL = "jingying_material";
        public const string JINGYING_SKELETONDATA = "jingying_skeletondata";
    }

    /// <summary>
    /// Covers job_bg101 to job_bg114 except job_bg111, which sits alone in Job_bg111_png. Building
    /// "job_bg" plus 111 therefore needs Job_bg111_png.BundleName, while 101 to 110 and 112 to 114
    /// use this BundleName.
    /// </summary>
    public class Job_bg
    {
        public const string BundleName = "job_bg";
        public const string JOB_BG101 = "job_bg101";
        public const string JOB_BG102 = "job_bg102";
        public const string JOB_BG103 = "job_bg103";
        public const string JOB_BG104 = "job_bg104";
        public const string JOB_BG105 = "job_bg105";
        public const string JOB_BG106 = "job_bg106";
        public const string JOB_BG107 = "job_bg107";
        public const string JOB_BG108 = "job_bg108";
        public const string JOB_BG109 = "job_bg109";
        public const string JOB_BG110 = "job_bg110";
        public const string JOB_BG112 = "job_bg112";
        public const string JOB_BG113 = "job_bg113";
        public const string JOB_BG114 = "job_bg114";
        /// <summary>
        /// work_bg1 does not share the job_bg stem, so a name built from the job_bg prefix and a
        /// number never reaches it.
        /// </summary>
        public const string WORK_BG1 = "work_bg1";
    }

    public class Job_bg111_png
    {
        public const string BundleName = "job_bg111_png";
        public const string JOB_BG111 = "job_bg111";
    }

    /// <summary>
    /// Each value is "工作图标" followed by the value at the same position in Lobbyprofessionsicon.
    /// Both lists hold eleven entries in the same order, so a name from one list maps to the other
    /// by adding or cutting that prefix.
    /// </summary>
    public class Jobbigicon
    {
        public const string BundleName = "jobbigicon";
        /// <summary>
        /// Only the Latin letters are upper-cased in the identifier, giving 工作图标IT精英 for
        /// "工作图标it精英". Callers receive the lower-case value, not the identifier's spelling.
        /// </summary>
        public const string 工作图标IT精英 = "工作图标it精英";
        public const string 工作图标工厂工人 = "工作图标工厂工人";
        public const string 工作图标当红巨星 = "工作图标当红巨星";
        public const string 工作图标直播艺人 = "工作图标直播艺人";
        public const string 工作图标网络红人 = "工作图标网络红人";
        public const string 工作图标职场文员 = "工作图标职场文员";
        public const string 工作图标自由职业 = "工作图标自由职业";
        public const string 工作图标街头艺人 = "工作图标街头艺人";
        public const string 工作图标街头跑腿 = "工作图标街头跑腿";
        public const string 工作图标酒吧驻场 = "工作图标酒吧驻场";
        public const string 工作图标霸道总裁 = "工作图标霸道总裁";
    }

    /// <summary>
    /// "jobcell" is also the start of "jobcellcontianer" in the next class, so only a whole-string
    /// match tells the two apart.
    /// </summary>
    public class Jobcell_prefab
    {
        public const string BundleName = "jobcell_prefab";
        public const string JOBCELL = "jobcell";
    }

    public class Jobcellcontianer_prefab
    {
        public const string BundleName = "jobcellcontianer_prefab";
        public const string JOBCELLCONTIANER = "jobcellcontianer";
    }

    public class Jobevtbtn_prefab
    {
        public const string BundleName = "jobevtbtn_prefab";
        public const string JOBEVTBTN = "jobevtbtn";
    }

    public class Jobevtwin_prefab
    {
        public const string BundleName = "jobevtwin_prefab";
        public const string JOBEVTWIN = "jobevtwin";
    }

    public class Joblobbybtn_prefab
    {
        public const string BundleName = "joblobbybtn_prefab";
        public const string JOBLOBBYBTN = "joblobbybtn";
    }

    public class Jobpage_prefab
    {
        public const string BundleName = "jobpage_prefab";
        public const string JOBPAGE = "jobpage";
    }

    public class Jobunlockcell_prefab
    {
        public const string BundleName = "jobunlockcell_prefab";
        public const string JOBUNLOCKCELL = "jobunlockcell";
    }

    public class Joinuswin_prefab
    {
        public const string BundleName = "joinuswin_prefab";
        public const string JOINUSWIN = "joinuswin";
    }

    /// <summary>
    /// Every name starts with jj_ and ends in one of bgz, bx, dn, kt or wbl, which are the same
    /// stems as the _suipian names in Suipian. jj_ptdn also appears in Ptjj.
    /// </summary>
    public class Jzjj
    {
        public const string BundleName = "jzjj";
        public const string JJ_BPBX = "jj_bpbx";
        public const string JJ_DKBX = "jj_dkbx";
        public const string JJ_GJBGZ = "jj_gjbgz";
        public const string JJ_GJDN = "jj_gjdn";
        public const string JJ_GJKT = "jj_gjkt";
        public const string JJ_GJWBL = "jj_gjwbl";
        public const string JJ_JYBGZ = "jj_jybgz";
        public const string JJ_JZWBL = "jj_jzwbl";
        public const string JJ_LSBX = "jj_lsbx";
        public const string JJ_LSDN = "jj_lsdn";
        public const string JJ_LSKT = "jj_lskt";
        public const string JJ_LSWBL = "jj_lswbl";
        public const string JJ_MPBGZ = "jj_mpbgz";
        public const string JJ_MPBX = "jj_mpbx";
        public const string JJ_MPDN = "jj_mpdn";
        public const string JJ_MPKT = "jj_mpkt";
        public const string JJ_MPWBL = "jj_mpwbl";
        public const string JJ_PJBGZ = "jj_pjbgz";
        public const string JJ_PTBGZ = "jj_ptbgz";
        public const string JJ_PTBX = "jj_ptbx";
        /// <summary>
        /// Same string as Ptjj.JJ_PTDN, so a table keyed by asset name alone would hold only one of
        /// them. Keys that mix the two classes need the bundle name as well.
        /// </summary>
        public const string JJ_PTDN = "jj_ptdn";
        public const string JJ_PTKT = "jj_ptkt";
        public const string JJ_PTWBL = "jj_ptwbl";
        public const string JJ_QLKT = "jj_qlkt";
        public const string JJ_YTDN = "jj_ytdn";
    }

    public class Levelcellview_prefab
    {
        public const string BundleName = "levelcellview_prefab";
        public const string LEVELCELLVIEW = "levelcellview";
    }

    public class Levelwindow_prefab
    {
        public const string BundleName = "levelwindow_prefab";
        public const string LEVELWINDOW = "levelwindow";
    }

    /// <summary>
    /// Identifiers are the values with only their Latin letters upper-cased, so IT精英 holds "it精英".
    /// The other ten have no Latin letters and match their values exactly.
    /// </summary>
    public class Lobbyprofessionsicon
    {
        public const string BundleName = "lobbyprofessionsicon";
        public const string IT精英 = "it精英";
        public const string 工厂工人 = "工厂工人";
        public const string 当红巨星 = "当红巨星";
        public const string 直播艺人 = "直播艺人";
        public const string 网络红人 = "网络红人";
        public const string 职场文员 = "职场文员";
        public const string 自由职业 = "自由职业";
        public const string 街头艺人 = "街头艺人";
        public const string 街头跑腿 = "街头跑腿";
        public const string 酒吧驻场 = "酒吧驻场";
        public const string 霸道总裁 = "霸道总裁";
    }

    public class Lobbywindow_prefab
    {
        public const string BundleName = "lobbywindow_prefab";
        public const string LOBBYWINDOW = "lobbywindow";
    }

    /// <summary>
    /// The bundle name "login" is a prefix of "loginpanel_prefab" and "loginui_prefab", so matching
    /// bundle names by prefix would mix these three.
    /// </summary>
    public class Login
    {
        public const string BundleName = "login";
        public const string DENGLU_DI1 = "denglu_di1";
        public const string DENGLU_ICON1 = "denglu_icon1";
        public const string DENGLU_ICON2 = "denglu_icon2";
        public const string DENGLU_ICON3 = "denglu_icon3";
        public const string DENGLU_ICON4 = "denglu_icon4";
        public const string DENGLU_ICON5 = "denglu_icon5";
        public const string DENGLU_JIANTOU1 = "denglu_jiantou1";
        public const string LOGINBG = "loginbg";
    }

    public class Loginpanel_prefab
    {
        public const string BundleName = "loginpanel_prefab";
        public const string LOGINPANEL = "loginpanel";
    }

    public class Loginui_prefab
    {
        public const string BundleName = "loginui_prefab";
        public const string LOGINUI = "loginui";
    }

    public class Maintaskcell_prefab
    {
        public const string BundleName = "maintaskcell_prefab";
        public const string MAINTASKCELL = "maintaskcell";
    }

    public class Maintaskpage_prefab
    {
        public const string BundleName = "maintaskpage_prefab";
        public const string MAINTASKPAGE = "maintaskpage";
    }

    /// <summary>
    /// These names carry no hyphens, so "skeletongraphicadditive" here and
    /// "spine-skeletongraphic-additive" in Spine_skeletongraphic_additive_shader are different
    /// strings, and neither matches where the other is expected.
    /// </summary>
    public class Materials
    {
        public const string BundleName = "materials";
        public const string SKELETONGRAPHICADDITIVE = "skeletongraphicadditive";
        public const string SKELETONGRAPHICDEFAULT = "skeletongraphicdefault";
        public const string SKELETONGRAPHICDEFAULTGRAYSCALE = "skeletongraphicdefaultgrayscale";
        public const string SKELETONGRAPHICDEFAULTOUTLINE = "skeletongraphicdefaultoutline";
        public const string SKELETONGRAPHICMULTIPLY = "skeletongraphicmultiply";
        public const string SKELETONGRAPHICSCREEN = "skeletongraphicscreen";
        public const string SKELETONGRAPHICTINTBLACK = "skeletongraphictintblack";
        public const string SKELETONGRAPHICTINTBLACKOUTLINE = "skeletongraphictintblackoutline";
    }

    public class Normaltaskwin_prefab
    {
        public const string BundleName = "normaltaskwin_prefab";
        public const string NORMALTASKWIN = "normaltaskwin";
    }

    /// <summary>
    /// Every icon has a twin named by appending "_gray". The numbers are two digits, running 01 to
    /// 04 and 11 to 14, so a name built from 5, or from 1 without the leading zero ("icon_npc1"),
    /// has no constant.
    /// </summary>
    public class Npc
    {
        public const string BundleName = "npc";
        public const string ICON_NPC01 = "icon_npc01";
        public const string ICON_NPC01_GRAY = "icon_npc01_gray";
        public const string ICON_NPC02 = "icon_npc02";
        public const string ICON_NPC02_GRAY = "icon_npc02_gray";
        public const string ICON_NPC03 = "icon_npc03";
        public const string ICON_NPC03_GRAY = "icon_npc03_gray";
        public const string ICON_NPC04 = "icon_npc04";
        public const string ICON_NPC04_GRAY = "icon_npc04_gray";
        public const string ICON_NPC11 = "icon_npc11";
        public const string ICON_NPC11_GRAY = "icon_npc11_gray";
        public const string ICON_NPC12 = "icon_npc12";
        public const string ICON_NPC12_GRAY = "icon_npc12_gray";
        public const string ICON_NPC13 = "icon_npc13";
        public const string ICON_NPC13_GRAY = "icon_npc13_gray";
        public const string ICON_NPC14 = "icon_npc14";
        public const string ICON_NPC14_GRAY = "icon_npc14_gray";
    }

    /// <summary>
    /// The three npc window bundle names all start with "npc", the name of the icon bundle above,
    /// yet each is its own bundle with a single name of its own.
    /// </summary>
    public class Npccollectionwindow_prefab
    {
        public const string BundleName = "npccollectionwindow_prefab";
        public const string NPCCOLLECTIONWINDOW = "npccollectionwindow";
    }

    public class Npcdetailwindow_prefab
    {
        public const string BundleName = "npcdetailwindow_prefab";
        public const string NPCDETAILWINDOW = "npcdetailwindow";
    }

    public class Npcunlockwindow_prefab
    {
        public const string BundleName = "npcunlockwindow_prefab";
        public const string NPCUNLOCKWINDOW = "npcunlockwindow";
    }

    public class Offlinewin_prefab
    {
        public const string BundleName = "offlinewin_prefab";
        public const string OFFLINEWIN = "offlinewin";
    }

    public class Passwindow_prefab
    {
        public const string BundleName = "passwindow_prefab";
        public const string PASSWINDOW = "passwindow";
    }

    /// <summary>
    /// All 54 names start with jj_, and jj_ptdn is the only one also found in Jzjj.
    /// </summary>
    public class Ptjj
    {
        public const string BundleName = "ptjj";
        public const string JJ_BLCJ = "jj_blcj";
        public const string JJ_BYSF = "jj_bysf";
        public const string JJ_BYYG = "jj_byyg";
        public const string JJ_GJCJ = "jj_gjcj";
        public const string JJ_GJCZ = "jj_gjcz";
        public const string JJ_GJDC = "jj_gjdc";
        public const string JJ_GJFS = "jj_gjfs";
        public const string JJ_GJSF = "jj_gjsf";
        public const string JJ_GJXG = "jj_gjxg";
        public const string JJ_GJXYJ = "jj_gjxyj";
        public const string JJ_GJZZ = "jj_gjzz";
        public const string JJ_HHDC = "jj_hhdc";
        public const string JJ_HHSF = "jj_hhsf";
        public const string JJ_JYCZ = "jj_jycz";
        public const string JJ_JYXG = "jj_jyxg";
        public const string JJ_JZCJ = "jj_jzcj";
        public const string JJ_JZCZ = "jj_jzcz";
        public const string JJ_JZDC = "jj_jzdc";
        public const string JJ_JZXG = "jj_jzxg";
        public const string JJ_JZXYJ = "jj_jzxyj";
        public const string JJ_JZYG = "jj_jzyg";
        public const string JJ_JZZZ = "jj_jzzz";
        public const string JJ_LSDS = "jj_lsds";
        public const string JJ_LSFS = "jj_lsfs";
        public const string JJ_LSXYJ = "jj_lsxyj";
        public const string JJ_MPCJ = "jj_mpcj";
        public const string JJ_MPCZ = "jj_mpcz";
        public const string JJ_MPDS = "jj_mpds";
        public const string JJ_MPFS = "jj_mpfs";
        public const string JJ_MPSF = "jj_mpsf";
        public const string JJ_MPXYJ = "jj_mpxyj";
        public const string JJ_MPYG = "jj_mpyg";
        public const string JJ_MPZZ = "jj_mpzz";
        public const string JJ_MZCJ = "jj_mzcj";
        public const string JJ_MZSF = "jj_mzsf";
        public const string JJ_MZYG = "jj_mzyg";
        public const string JJ_PJCJ = "jj_pjcj";
        public const string JJ_PJCX = "jj_pjcx";
        public const string JJ_PJXG = "jj_pjxg";
        public const string JJ_PJZZ = "jj_pjzz";
        public const string JJ_PTCZ = "jj_ptcz";
        /// <summary>
        /// Duplicates Jzjj.JJ_PTDN, so naming this copy rather than Jzjj's means pairing the string
        /// with Ptjj.BundleName.
        /// </summary>
        public const string JJ_PTDN = "jj_ptdn";
        public const string JJ_PTDRC = "jj_ptdrc";
        public const string JJ_PTDS = "jj_ptds";
        public const string JJ_PTFS = "jj_ptfs";
        public const string JJ_PTSF = "jj_ptsf";
        public const string JJ_PTXYJ = "jj_ptxyj";
        public const string JJ_PTYG = "jj_ptyg";
        public const string JJ_PTZZ = "jj_ptzz";
        public const string JJ_XXFS = "jj_xxfs";
        public const string JJ_YBDRC = "jj_ybdrc";
        public const string JJ_YBZZ = "jj_ybzz";
        public const string JJ_ZDDS = "jj_zdds";
        public const string JJ_ZZXG = "jj_zzxg";
    }

    public class Realnamewin_prefab
    {
        public const string BundleName = "realnamewin_prefab";
        public const string REALNAMEWIN = "realnamewin";
    }

    /// <summary>
    /// A single-name prefab bundle: by the suffix rule, "redpoint_prefab" holds "redpoint".
    /// </summary>
    public class Redpoint_prefab
    {
        public const string BundleName = "redpoint_prefab";
        public const string REDPOINT = "redpoint";
    }

    /// <summary>
    /// Seven names under four stems (but, di, icon, xian), each numbered from 1. The but, di and
    /// icon runs reach 2, while xian stops at 1.
    /// </summary>
    public class Setting
    {
        public const string BundleName = "setting";
        public const string SHEZHI_BUT1 = "shezhi_but1";
        public const string SHEZHI_BUT2 = "shezhi_but2";
        public const string SHEZHI_DI1 = "shezhi_di1";
        public const string SHEZHI_DI2 = "shezhi_di2";
        public const string SHEZHI_ICON1 = "shezhi_icon1";
        public const string SHEZHI_ICON2 = "shezhi_icon2";
        public const string SHEZHI_XIAN1 = "shezhi_xian1";
    }

    public class Settingwindow_prefab
    {
        public const string BundleName = "settingwindow_prefab";
        public const string SETTINGWINDOW = "settingwindow";
    }

    /// <summary>
    /// Inside namespace QAssetBundle, an unqualified Shader resolves to this class before any
    /// same-named type brought in by a using directive. Code in this namespace that means another
    /// Shader type has to qualify it.
    /// </summary>
    public class Shader
    {
        public const string BundleName = "shader";
        public const string IMAGEGREYSHADER = "imagegreyshader";
        public const string UIGREYMATERIAL = "uigreymaterial";
        public const string UIIMAGEGREY = "uiimagegrey";
    }

    public class Share
    {
        public const string BundleName = "share";
        public const string JIETU_BUTDI = "jietu_butdi";
        public const string JIETU_BUTTON1 = "jietu_button1";
        public const string JIETU_DI1 = "jietu_di1";
    }

    public class Shareimgwin_prefab
    {
        public const string BundleName = "shareimgwin_prefab";
        public const string SHAREIMGWIN = "shareimgwin";
    }

    public class Skeletondataasset_icon_png
    {
        /// <summary>
        /// The value holds a space where the class name has an underscore. Rebuilding the string
        /// from the identifier gives "skeletondataasset_icon_png", which does not equal this value,
        /// and the asset name "skeletondataasset icon" keeps its space as well.
        /// </summary>
        public const string BundleName = "skeletondataasset icon_png";
        public const string SKELETONDATAASSET_ICON = "skeletondataasset icon";
    }

    /// <summary>
    /// Values here keep their hyphens, as in "spine-skeletongraphic-outline". Only the identifiers
    /// swap hyphens for underscores, so a value cannot be recovered from its identifier by
    /// lower-casing it.
    /// </summary>
    public class Skeletongraphic
    {
        public const string BundleName = "skeletongraphic";
        public const string SPINE_SKELETONGRAPHIC_OUTLINE = "spine-skeletongraphic-outline";
        public const string SPINE_SKELETONGRAPHIC_TINTBLACK_OUTLINE = "spine-skeletongraphic-tintblack-outline";
    }

    /// <summary>
    /// Each of the three _mat bundles holds one name, the bundle name minus "_mat"; for example,
    /// "skeletonpmaadditive_mat" gives "skeletonpmaadditive".
    /// </summary>
    public class Skeletonpmaadditive_mat
    {
        public const string BundleName = "skeletonpmaadditive_mat";
        public const string SKELETONPMAADDITIVE = "skeletonpmaadditive";
    }

    public class Skeletonpmamultiply_mat
    {
        public const string BundleName = "skeletonpmamultiply_mat";
        public const string SKELETONPMAMULTIPLY = "skeletonpmamultiply";
    }

    public class Skeletonpmascreen_mat
    {
        public const string BundleName = "skeletonpmascreen_mat";
        public const string SKELETONPMASCREEN = "skeletonpmascreen";
    }

    public class Smallfurniturecollectionwindow_prefab
    {
        public const string BundleName = "smallfurniturecollectionwindow_prefab";
        public const string SMALLFURNITURECOLLECTIONWINDOW = "smallfurniturecollectionwindow";
    }

    public class Smallfurnituredetailwindow_prefab
    {
        public const string BundleName = "smallfurnituredetailwindow_prefab";
        public const string SMALLFURNITUREDETAILWINDOW = "smallfurnituredetailwindow";
    }

    public class Specialfurniturecollectionwindow_prefab
    {
        public const string BundleName = "specialfurniturecollectionwindow_prefab";
        public const string SPECIALFURNITURECOLLECTIONWINDOW = "specialfurniturecollectionwindow";
    }

    public class Specialfurnituredetailwindow_prefab
    {
        public const string BundleName = "specialfurnituredetailwindow_prefab";
        public const string SPECIALFURNITUREDETAILWINDOW = "specialfurnituredetailwindow";
    }

    public class Specialfurnitureunlockwindow_prefab
    {
        public const string BundleName = "specialfurnitureunlockwindow_prefab";
        public const string SPECIALFURNITUREUNLOCKWINDOW = "specialfurnitureunlockwindow";
    }

    /// <summary>
    /// ef_yindao with _atlas, _material and _skeletondata repeats the four-part stem pattern of
    /// It精英, so the same suffix swap moves between its parts.
    /// </summary>
    public class Spine
    {
        public const string BundleName = "spine";
        public const string EF_YINDAO = "ef_yindao";
        public const string EF_YINDAO_ATLAS = "ef_yindao_atlas";
        public const string EF_YINDAO_MATERIAL = "ef_yindao_material";
        public const string EF_YINDAO_SKELETONDATA = "ef_yindao_skeletondata";
    }

    /// <summary>
    /// The _cginc bundles, this one and Spine_skeletongraphic_normalpass_cginc, follow the
    /// single-name suffix rule: "spine-outline-pass_cginc" gives "spine-outline-pass".
    /// </summary>
    public class Spine_outline_pass_cginc
    {
        public const string BundleName = "spine-outline-pass_cginc";
        public const string SPINE_OUTLINE_PASS = "spine-outline-pass";
    }

    public class Spine_skeleton_fill_outline_shader
    {
        public const string BundleName = "spine-skeleton-fill-outline_shader";
        public const string SPINE_SKELETON_FILL_OUTLINE = "spine-skeleton-fill-outline";
    }

    public class Spine_skeleton_fill_shader
    {
        public const string BundleName = "spine-skeleton-fill_shader";
        public const string SPINE_SKELETON_FILL = "spine-skeleton-fill";
    }

    public class Spine_skeleton_lit_outline_shader
    {
        public const string BundleName = "spine-skeleton-lit-outline_shader";
        public const string SPINE_SKELETON_LIT_OUTLINE = "spine-skeleton-lit-outline";
    }

    public class Spine_skeleton_lit_zwrite_outline_shader
    {
        public const string BundleName = "spine-skeleton-lit-zwrite-outline_shader";
        public const string SPINE_SKELETON_LIT_ZWRITE_OUTLINE = "spine-skeleton-lit-zwrite-outline";
    }

    public class Spine_skeleton_lit_zwrite_shader
    {
        public const string BundleName = "spine-skeleton-lit-zwrite_shader";
        public const string SPINE_SKELETON_LIT_ZWRITE = "spine-skeleton-lit-zwrite";
    }

    public class Spine_skeleton_lit_shader
    {
        public const string BundleName = "spine-skeleton-lit_shader";
        public const string SPINE_SKELETON_LIT = "spine-skeleton-lit";
    }

    public class Spine_skeleton_outline_shader
    {
        public const string BundleName = "spine-skeleton-outline_shader";
        public const string SPINE_SKELETON_OUTLINE = "spine-skeleton-outline";
    }

    public class Spine_skeleton_outlineonly_zwrite_shader
    {
        public const string BundleName = "spine-skeleton-outlineonly-zwrite_shader";
        public const string SPINE_SKELETON_OUTLINEONLY_ZWRITE = "spine-skeleton-outlineonly-zwrite";
    }

    public class Spine_skeleton_tint_outline_shader
    {
        public const string BundleName = "spine-skeleton-tint-outline_shader";
        public const string SPINE_SKELETON_TINT_OUTLINE = "spine-skeleton-tint-outline";
    }

    public class Spine_skeleton_tint_shader
    {
        public const string BundleName = "spine-skeleton-tint_shader";
        public const string SPINE_SKELETON_TINT = "spine-skeleton-tint";
    }

    public class Spine_skeleton_tintblack_outline_shader
    {
        public const string BundleName = "spine-skeleton-tintblack-outline_shader";
        public const string SPINE_SKELETON_TINTBLACK_OUTLINE = "spine-skeleton-tintblack-outline";
    }

    public class Spine_skeleton_tintblack_shader
    {
        public const string BundleName = "spine-skeleton-tintblack_shader";
        public const string SPINE_SKELETON_TINTBLACK = "spine-skeleton-tintblack";
    }

    /// <summary>
    /// Its value "spine-skeleton" is the start of many other values here, such as
    /// "spine-skeleton-lit" and "spine-skeleton-tint", so only a whole-string comparison picks this
    /// one.
    /// </summary>
    public class Spine_skeleton_shader
    {
        public const string BundleName = "spine-skeleton_shader";
        public const string SPINE_SKELETON = "spine-skeleton";
    }

    public class Spine_skeletongraphic_additive_shader
    {
        public const string BundleName = "spine-skeletongraphic-additive_shader";
        public const string SPINE_SKELETONGRAPHIC_ADDITIVE = "spine-skeletongraphic-additive";
    }

    public class Spine_skeletongraphic_multiply_shader
    {
        public const string BundleName = "spine-skeletongraphic-multiply_shader";
        public const string SPINE_SKELETONGRAPHIC_MULTIPLY = "spine-skeletongraphic-multiply";
    }

    public class Spine_skeletongraphic_normalpass_cginc
    {
        public const string BundleName = "spine-skeletongraphic-normalpass_cginc";
        public const string SPINE_SKELETONGRAPHIC_NORMALPASS = "spine-skeletongraphic-normalpass";
    }

    public class Spine_skeletongraphic_screen_shader
    {
        public const string BundleName = "spine-skeletongraphic-screen_shader";
        public const string SPINE_SKELETONGRAPHIC_SCREEN = "spine-skeletongraphic-screen";
    }

    public class Spine_skeletongraphic_tintblack_shader
    {
        public const string BundleName = "spine-skeletongraphic-tintblack_shader";
        public const string SPINE_SKELETONGRAPHIC_TINTBLACK = "spine-skeletongraphic-tintblack";
    }

    /// <summary>
    /// "spine-skeletongraphic" likewise begins the values of the additive, multiply, screen,
    /// tintblack and normalpass classes above, and of the two outline names in Skeletongraphic.
    /// </summary>
    public class Spine_skeletongraphic_shader
    {
        public const string BundleName = "spine-skeletongraphic_shader";
        public const string SPINE_SKELETONGRAPHIC = "spine-skeletongraphic";
    }

    public class Spine_special_skeleton_grayscale_outline_shader
    {
        public const string BundleName = "spine-special-skeleton-grayscale-outline_shader";
        public const string SPINE_SPECIAL_SKELETON_GRAYSCALE_OUTLINE = "spine-special-skeleton-grayscale-outline";
    }

    public class Spine_special_skeleton_grayscale_shader
    {
        public const string BundleName = "spine-special-skeleton-grayscale_shader";
        public const string SPINE_SPECIAL_SKELETON_GRAYSCALE = "spine-special-skeleton-grayscale";
    }

    /// <summary>
    /// s1 to s11 run without gaps, so "s" plus any number from 1 to 11 is present, while "s" plus 0
    /// or 12 has no constant.
    /// </summary>
    public class Spinepre
    {
        public const string BundleName = "spinepre";
        public const string S1 = "s1";
        public const string S2 = "s2";
        public const string S3 = "s3";
        public const string S4 = "s4";
        public const string S5 = "s5";
        public const string S6 = "s6";
        public const string S7 = "s7";
        public const string S8 = "s8";
        public const string S9 = "s9";
        public const string S10 = "s10";
        public const string S11 = "s11";
    }

    /// <summary>
    /// As with Shader, an unqualified Sprite inside namespace QAssetBundle resolves to this class
    /// ahead of any Sprite type imported by a using directive.
    /// </summary>
    public class Sprite
    {
        public const string BundleName = "sprite";
        /// <summary>
        /// Each -outline name here has an unsuffixed twin in its own _shader class below, such as
        /// "spritespixellit" in Spritespixellit_shader, and the two strings sit in different
        /// bundles.
        /// </summary>
        public const string SPRITESPIXELLIT_OUTLINE = "spritespixellit-outline";
        public const string SPRITESUNLIT_OUTLINE = "spritesunlit-outline";
        public const string SPRITESVERTEXLIT_OUTLINE = "spritesvertexlit-outline";
    }

    public class Spritedepthnormalstexture_shader
    {
        public const string BundleName = "spritedepthnormalstexture_shader";
        public const string SPRITEDEPTHNORMALSTEXTURE = "spritedepthnormalstexture";
    }

    public class Spritespixellit_shader
    {
        public const string BundleName = "spritespixellit_shader";
        public const string SPRITESPIXELLIT = "spritespixellit";
    }

    public class Spritesunlit_shader
    {
        public const string BundleName = "spritesunlit_shader";
        public const string SPRITESUNLIT = "spritesunlit";
    }

    public class Spritesvertexlit_shader
    {
        public const string BundleName = "spritesvertexlit_shader";
        public const string SPRITESVERTEXLIT = "spritesvertexlit";
    }

    public class Storewindow_prefab
    {
        public const string BundleName = "storewindow_prefab";
        public const string STOREWINDOW = "storewindow";
    }

    public class Strengthui_prefab
    {
        public const string BundleName = "strengthui_prefab";
        public const string STRENGTHUI = "strengthui";
    }

    /// <summary>
    /// Five names end in _suipian, with the stems bgz, bx, dn, kt and wbl that end every Jzjj name;
    /// "jj_mpbx", for instance, ends in bx and pairs by that ending with "bx_suipian". The three
    /// icon_ names stand outside that pattern.
    /// </summary>
    public class Suipian
    {
        public const string BundleName = "suipian";
        public const string BGZ_SUIPIAN = "bgz_suipian";
        public const string BX_SUIPIAN = "bx_suipian";
        public const string DN_SUIPIAN = "dn_suipian";
        public const string ICON_LSZ = "icon_lsz";
        public const string ICON_TXY = "icon_txy";
        public const string ICON_YCY = "icon_ycy";
        public const string KT_SUIPIAN = "kt_suipian";
        public const string WBL_SUIPIAN = "wbl_suipian";
    }
}

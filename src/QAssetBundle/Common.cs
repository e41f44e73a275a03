/*
 * Lists the asset names in the common bundle as string constants, so code can name the bundle and
 * its assets without literal strings. Each identifier is its value upper-cased, and nearly every
 * value shares the common_ prefix.
 */
namespace QAssetBundle
{
	public class Common
	{
		/// <summary>
		/// Identifies the bundle that holds every asset listed below.
		/// </summary>
		public const string BundleName = "common";
		
		/// <summary>
		/// Values keep the assets' lowercase spelling; the constant names are upper-cased copies of
		/// them.
		/// </summary>
		public const string COMMON_BOFANG1 = "common_bofang1";
		/// <summary>
		/// Six numbered variants, common_boy1 to common_boy6, with no gaps.
		/// </summary>
		public const string COMMON_BOY1 = "common_boy1";
		public const string COMMON_BOY2 = "common_boy2";
		public const string COMMON_BOY3 = "common_boy3";
		public const string COMMON_BOY4 = "common_boy4";
		public const string COMMON_BOY5 = "common_boy5";
		public const string COMMON_BOY6 = "common_boy6";
		/// <summary>
		/// Button assets run from 1 to 14; 3 and 7 also have _1 variants, listed right after their
		/// base names.
		/// </summary>
		public const string COMMON_BUTTON1 = "common_button1";
		public const string COMMON_BUTTON2 = "common_button2";
		public const string COMMON_BUTTON3 = "common_button3";
		public const string COMMON_BUTTON3_1 = "common_button3_1";
		public const string COMMON_BUTTON4 = "common_button4";
		public const string COMMON_BUTTON5 = "common_button5";
		public const string COMMON_BUTTON6 = "common_button6";
		public const string COMMON_BUTTON7 = "common_button7";
		public const string COMMON_BUTTON7_1 = "common_button7_1";
		public const string COMMON_BUTTON8 = "common_button8";
		public const string COMMON_BUTTON9 = "common_button9";
		public const string COMMON_BUTTON10 = "common_button10";
		public const string COMMON_BUTTON11 = "common_button11";
		public const string COMMON_BUTTON12 = "common_button12";
		public const string COMMON_BUTTON13 = "common_button13";
		public const string COMMON_BUTTON14 = "common_button14";
		public const string COMMON_CHENHAODI = "common_chenhaodi";
		public const string COMMON_CHENHAODI2 = "common_chenhaodi2";
		/// <summary>
		/// The di series runs from 1 to 16, with suffixed variants on 4, 6, 10, 11 and 13; only 6
		/// has three of them, _1 to _3.
		/// </summary>
		public const string COMMON_DI1 = "common_di1";
		public const string COMMON_DI2 = "common_di2";
		public const string COMMON_DI3 = "common_di3";
		public const string COMMON_DI4 = "common_di4";
		public const string COMMON_DI4_1 = "common_di4_1";
		public const string COMMON_DI4_2 = "common_di4_2";
		public const string COMMON_DI5 = "common_di5";
		public const string COMMON_DI6 = "common_di6";
		public const string COMMON_DI6_1 = "common_di6_1";
		public const string COMMON_DI6_2 = "common_di6_2";
		public const string COMMON_DI6_3 = "common_di6_3";
		public const string COMMON_DI7 = "common_di7";
		public const string COMMON_DI8 = "common_di8";
		public const string COMMON_DI9 = "common_di9";
		public const string COMMON_DI10 = "common_di10";
		public const string COMMON_DI10_1 = "common_di10_1";
		public const string COMMON_DI11 = "common_di11";
		public const string COMMON_DI11_1 = "common_di11_1";
		public const string COMMON_DI12 = "common_di12";
		public const string COMMON_DI13 = "common_di13";
		public const string COMMON_DI13_1 = "common_di13_1";
		public const string COMMON_DI14 = "common_di14";
		public const string COMMON_DI15 = "common_di15";
		public const string COMMON_DI16 = "common_di16";
		/// <summary>
		/// Only one girl asset is listed, against six boy assets.
		/// </summary>
		public const string COMMON_GIRL1 = "common_girl1";
		public const string COMMON_HONGDIAN = "common_hongdian";
		/// <summary>
		/// Icons run from 0 to 6, with icon1di listed between icon1 and icon2.
		/// </summary>
		public const string COMMON_ICON0 = "common_icon0";
		public const string COMMON_ICON1 = "common_icon1";
		public const string COMMON_ICON1DI = "common_icon1di";
		public const string COMMON_ICON2 = "common_icon2";
		public const string COMMON_ICON3 = "common_icon3";
		public const string COMMON_ICON4 = "common_icon4";
		public const string COMMON_ICON5 = "common_icon5";
		public const string COMMON_ICON6 = "common_icon6";
		/// <summary>
		/// Three numbered jdt assets, followed by jdtd and two jdtdi variants, which share the
		/// prefix but are separate assets.
		/// </summary>
		public const string COMMON_JDT1 = "common_jdt1";
		public const string COMMON_JDT2 = "common_jdt2";
		public const string COMMON_JDT3 = "common_jdt3";
		public const string COMMON_JDTD = "common_jdtd";
		public const string COMMON_JDTDI1 = "common_jdtdi1";
		public const string COMMON_JDTDI2 = "common_jdtdi2";
		public const string COMMON_JIAGE1 = "common_jiage1";
		public const string COMMON_JIAJU1 = "common_jiaju1";
		public const string COMMON_JIANBIAN = "common_jianbian";
		public const string COMMON_JIANTOU1 = "common_jiantou1";
		/// <summary>
		/// Four numbered say assets plus a single saydi1.
		/// </summary>
		public const string COMMON_SAY1 = "common_say1";
		public const string COMMON_SAY2 = "common_say2";
		public const string COMMON_SAY3 = "common_say3";
		public const string COMMON_SAY4 = "common_say4";
		public const string COMMON_SAYDI1 = "common_saydi1";
		public const string COMMON_SHOU1 = "common_shou1";
		public const string COMMON_SHOU2 = "common_shou2";
		public const string COMMON_SUO1 = "common_suo1";
		public const string COMMON_SUO2 = "common_suo2";
		public const string COMMON_TANHAO = "common_tanhao";
		public const string COMMON_TEXIAO1 = "common_texiao1";
		public const string COMMON_TEXIAO2 = "common_texiao2";
		/// <summary>
		/// tipsdi1 has _renwu and _tu variants alongside tipsdi2 and tipsdi3.
		/// </summary>
		public const string COMMON_TIPSDI1 = "common_tipsdi1";
		public const string COMMON_TIPSDI1_RENWU = "common_tipsdi1_renwu";
		public const string COMMON_TIPSDI1_TU = "common_tipsdi1_tu";
		public const string COMMON_TIPSDI2 = "common_tipsdi2";
		public const string COMMON_TIPSDI3 = "common_tipsdi3";
		public const string COMMON_TOUBOY1 = "common_touboy1";
		public const string COMMON_TOUGIRL1 = "common_tougirl1";
		public const string COMMON_TU1 = "common_tu1";
		public const string COMMON_TU2 = "common_tu2";
		public const string COMMON_WENHAO = "common_wenhao";
		public const string COMMON_WUPIN1 = "common_wupin1";
		public const string COMMON_XIAN1 = "common_xian1";
		public const string COMMON_XIAN2 = "common_xian2";
		public const string COMMON_XUANZHONG = "common_xuanzhong";
		public const string COMMON_XUANZHONG2 = "common_xuanzhong2";
		public const string COMMON_ZHEZHAO = "common_zhezhao";
		/// <summary>
		/// The only entry with a two-part suffix after its number.
		/// </summary>
		public const string COMMON_ZHEZHAO2_JIETU = "common_zhezhao2_jietu";
		/// <summary>
		/// The zi series runs from 1 to 5.
		/// </summary>
		public const string COMMON_ZI1 = "common_zi1";
		public const string COMMON_ZI2 = "common_zi2";
		public const string COMMON_ZI3 = "common_zi3";
		public const string COMMON_ZI4 = "common_zi4";
		public const string COMMON_ZI5 = "common_zi5";
		/// <summary>
		/// LOGO and RENWU_DI3 are the only entries without the common_ prefix, listed after the
		/// prefixed run.
		/// </summary>
		public const string LOGO = "logo";
		public const string RENWU_DI3 = "renwu_di3";
	}
}

/*
 * Converts animation descriptions between a marker-delimited text format, space-separated byte
 * strings and AnimationAE objects. CNV_TO_MAIN_FUNC parses text into the static fields through
 * CNV_STR_TO_VAR, builds the AnimationAE from them and then clears them with CLR_MAIN_VAR, so
 * those fields hold frame data only during that call. CNV_TO_STR writes an AnimationAE as text.
 * CNV_TO_SRV_STR turns the bytes from BinarySerialization.Zip into a decimal string, and
 * SRV_STR_TO_BYT parses such a string back into bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using System.IO.Compression;
using System.Globalization;

public class StringCompiler : MonoBehaviour
{


    /// <summary>
    /// Each value sits between a pair of identical marker characters. The lazy .+? stops at the
    /// next marker, so "|123|,!23244!" yields "|123|" rather than running on to a later "|".
    /// </summary>
    private static readonly Regex _regFindAnimationID = new Regex(@"\|.+?\|");
    private static readonly Regex _regFindEffectID = new Regex(@"\!.+?\!");
    private static readonly Regex _regFindFrameBlock = new Regex(@"\+.+?\+");

    private static readonly Regex _regFindStarActive = new Regex(@"_.+?_");
    private static readonly Regex _regFindBackGroundName = new Regex(@"\^.+?\^");

    /// <summary>
    /// Within a frame, the action block runs from one "#" to the next, and the star blocks are
    /// searched inside it.
    /// </summary>
    private static readonly Regex _regFindActionBlock = new Regex(@"\#.+?\#");
    private static readonly Regex _regFindActionID = new Regex(@"\$.+?\$");
    private static readonly Regex _regFindAudioPitch = new Regex(@"\/.+?\/");
    private static readonly Regex _regFindSatrsBlock = new Regex(@"\*.+?\*");
    private static readonly Regex _regFindStarID = new Regex(@"\%.+?\%");
    private static readonly Regex _regFindBodySprite = new Regex(@"\:.+?\:");
    private static readonly Regex _regFindRightHandToolSprite = new Regex(@"\;.+?\;");

    public static int AnimationID;
    public static int NumOfFrames;
    public static int EffectID;
    public static List<Frames> frames;

    /// <summary>
    /// Format template: the animation ID and effect ID, then per frame a "+...+" block. Each frame
    /// block holds the background and a "#...#" action block with the action ID, audio pitch and
    /// one "*...*" block per star (active flag, star ID, body sprite, tool sprite).
    /// </summary>
    string AnimationString2 = "{|AnimationID|,!EffectID!,+^BackGroundName^,#$ActionID$,/12.0/,*_true_,%StarID1%,:BodySprite:,;RightHandToolSprite;*,*_true_,%StarID2%,:BodySprite:,;RightHandToolSprite;*,*_false_,%StarID3%,:BodySprite:,;RightHandToolSprite;*,#+,}";
    string AnimationString3 = "{|123|,!23244!,+^21342^,#$1234432$,/12.0/,*_true_,%1243%,:4525:,;453;*,*_true_,%687%,:456:,;456;*,*_false_,%456%,:567:,;567;*,#+,}";


    #region Convert To String
    public static string CNV_TO_SRV_STR(string AnimStr)
    {
        string SrvStr = null;

        // Each byte is written as its decimal value plus a trailing space, so bytes 12 and 200
        // give "12 200 ". SrvStr stays null when Zip yields no bytes.
        foreach(var item in BinarySerialization.Zip(AnimStr))
        {
            SrvStr += item.ToString() + " ";
        }

        return SrvStr;
    }
    public static byte[] SRV_STR_TO_BYT (string SrvStr)
    {
        string[] ByteString = SrvStr.Split(' ');

        // The trailing space leaves an empty last element after Split, so that element is dropped:
        // "12 200 " splits into three parts and gives two bytes. byte.Parse throws on values above
        // 255 or on non-numeric parts.
        int ByteStringLength = ByteString.Length - 1;

        byte[] AnimByte = new byte[ByteStringLength];

        for (int i = 0; i < ByteStringLength; i++)
        {
            AnimByte[i] = byte.Parse(ByteString[i]);
        }

        return AnimByte;
    }

    public static AnimationAE CNV_TO_MAIN_FUNC(string animString)
    {
        // Fills the static fields. An input missing any marker makes int.Parse or float.Parse
        // throw on the unmatched, empty value.
        CNV_STR_TO_VAR(animString);

        AnimationAE anim = new AnimationAE(NumOfFrames);
        anim.effectIndex = EffectID;

        List<FrameAE> Frames = new List<FrameAE>();

        // Each frame takes its background, action ID and star IDs, in parse order.
        foreach (var item in frames)
        {
            FrameAE frame = new FrameAE();
            ActionAE action = new ActionAE();

            StarAE[] Stars = new StarAE[item._StarsID.Length];

            for (int j = 0; j < item._StarsID.Length; j++)
            {
                StarAE star = new StarAE();

                star.StarID = item._StarsID[j];

                Stars[j] = star;
            }
            action.StarAEs = Stars;
            action.ActionIndex = item._ActionID;
            frame.ActionAE = action;
            frame.BackGroundIndex = item._BackGroundName;
            Frames.Add(frame);
        }
        anim.frameAEs = Frames;

        // The reset comes after the object is built, because the loop above reads frames.
        CLR_MAIN_VAR();

        return anim;
    }
    public static string CNV_TO_STR(AnimationAE anim)
    {
        string AnimationString = "{";

        AnimationString += "!" + anim.effectIndex.ToString() + "!"+",";

        foreach (var item in anim.frameAEs)
        {
            AnimationString += "+";

            AnimationString += "^" + item.BackGroundIndex.ToString() + "^" + ",";

            AnimationString += "#";

            // Example: an active star with StarID 7, StarIndex 4 and ToolIndex 2 is written as
            // "*_true_,%7%,:4:,;2;*,".
            foreach (var item2 in item.ActionAE.StarAEs)
            {
                if (item2.StarActivation)
                {
                    AnimationString += "*";
                    AnimationString += "_true_" + ",";
                    AnimationString += "%" + item2.StarID.ToString() + "%" + ",";
                    AnimationString += ":" + item2.StarIndex.ToString() + ":" + ",";
                    AnimationString += ";" + item2.ToolIndex.ToString() + ";";
                    AnimationString += "*" + ",";
                }
                else
                {
                    AnimationString += "*";
                    AnimationString += "_false_" + ",";
                    AnimationString += "%" + item2.StarID.ToString() + "%" + ",";
                    AnimationString += ":0:"+ ",";
                    AnimationString += ";0;";
                    AnimationString += "*" + ",";
                }
            }
            AnimationString += "#+" + ",";
        }

        AnimationString += "}";

        return AnimationString;
    }
    #endregion

    #region Manage Our Containers

    #region String To Container VAR



    private static void CNV_STR_TO_VAR(string s)
    {
        Match MatchtmpAnimationID = _regFindAnimationID.Match(s);
        AnimationID = int.Parse(MatchtmpAnimationID.Value.Replace("|", string.Empty));
        Match MatchEffectID = _regFindEffectID.Match(s);
        EffectID = int.Parse(MatchEffectID.Value.Replace("!", string.Empty));

        // Lazy matching makes each frame block end at the "+" of its closing "#+". For example,
        // "+^21342^,#$1234432$,...,#+" in the sample string gives a background of 21342.
        MatchCollection mc = _regFindFrameBlock.Matches(s);
        NumOfFrames = mc.Count;

        frames = new List<Frames>();

        
        foreach (Match match in mc)
        {
            //---FRAME PARAMETERS---

            Match tmp1 = _regFindBackGroundName.Match(match.Value);
            int tmpBackGroundName = int.Parse(tmp1.Value.Replace("^", string.Empty));

            //----------Action parameters---------
            Match _regActionBlock = _regFindActionBlock.Match(match.Value);

            // Stripping every "#" leaves the block's inner text, which holds the action ID, the
            // pitch and the star blocks.
            string BlocActioVAL = _regActionBlock.Value.Replace("#", string.Empty);

            Match MatchActionID = _regFindActionID.Match(BlocActioVAL);
            int tmpActionID = Int32.Parse(MatchActionID.Value.Replace("$", string.Empty));
            Match MatchAudioPitch = _regFindAudioPitch.Match(BlocActioVAL);
            // float.Parse uses the invariant culture, so '.' is always the decimal separator.
            float tmpAudioPitch = float.Parse( MatchAudioPitch.Value.Replace("/", string.Empty), CultureInfo.InvariantCulture);
            // A star block ends at the first "*" after its start, and searching resumes after it,
            // so the ",*" between blocks starts the next one. In the sample, three star blocks
            // give star IDs 1243, 687 and 456.
            MatchCollection mc2 = _regFindSatrsBlock.Matches(BlocActioVAL);
            int numOfStars = mc2.Count;
            int[] tmpStarsIDs = new int[numOfStars];

            Dictionary<int, int> tmpBodySprite = new Dictionary<int, int>();

            Dictionary<int, int> tmpRightHandToolSprite = new Dictionary<int, int>();

            Dictionary<int, bool> tmpStarActive= new Dictionary<int, bool>();

            int spr_cnt = 0;
            foreach (Match match2 in mc2)
            {
                Match _regMatchStarID = _regFindStarID.Match(match2.Value);
                tmpStarsIDs[spr_cnt] = int.Parse(_regMatchStarID.Value.Replace("%", string.Empty));

                Match MatchStarActive = _regFindStarActive.Match(match2.Value);
                string MatchStarActiveReplace = MatchStarActive.Value.Replace("_", string.Empty);

                // Any flag text other than "true" counts as inactive.
                if (MatchStarActiveReplace == "true")
                {
                    // Dictionary.Add throws ArgumentException if a frame lists the same star ID
                    // twice.
                    tmpStarActive.Add(tmpStarsIDs[spr_cnt], true);
                }
                else
                {
                    tmpStarActive.Add(tmpStarsIDs[spr_cnt], false);
                }
                Match _regMatchBodySprite = _regFindBodySprite.Match(match2.Value);
                tmpBodySprite.Add(tmpStarsIDs[spr_cnt], int.Parse(_regMatchBodySprite.Value.Replace(":", string.Empty)));

                Match _regMatchRightHandToolSprite = _regFindRightHandToolSprite.Match(match2.Value);
                tmpRightHandToolSprite.Add(tmpStarsIDs[spr_cnt], int.Parse(_regMatchRightHandToolSprite.Value.Replace(";", string.Empty)))   ;

                spr_cnt++;
            }

            frames.Add(new Frames(tmpBackGroundName, tmpActionID, tmpAudioPitch, tmpStarsIDs, tmpBodySprite, tmpRightHandToolSprite, tmpStarActive));
            spr_cnt = 0;
        }
    }
    #endregion

    #region Containers CLEAR
    /// <summary>
    /// Clears the frame count, effect ID and frame list. AnimationID keeps its last parsed value.
    /// </summary>
    private static void CLR_MAIN_VAR()
    {
        NumOfFrames = 0;
        EffectID = 0;
        frames.Clear();
    }
    #endregion
    #endregion

    // Start is called before the first frame update
    void Start()
    {

       
    }
}

/*
 * Turns span tags with a style attribute into Unity rich text and reports where such spans sit in
 * a string. FilterColorMsg rewrites one span per call and recurses on its own output until no
 * "<span" is left. A "color:(r,g,b)" style becomes a hex color tag, and any other span is dropped
 * while its inner text is kept. ParsingSpanStyleColor and ParsingSpanStyleNormal return the first
 * matching span's bounds and inner text as records, and CombineColor builds a color tag from a hex
 * string.
 */
using UnityEngine;
using System.Text;
using System;
public class StringHelper
{
    public const string c_sStyleColor = "color";
    public const string c_sStyleVip = "VIP";
    public const string c_sStyleMoney = "Money";

    public static string FilterColorMsg(string sMsg)
    {
        if (!sMsg.Contains("<span"))
        {
            return sMsg;
        }

        try
        {
            int nIndex1 = sMsg.IndexOf("<span");
            int nTmpValue = 0;
            if (nIndex1 >= 0)
            {
                // Only the opening tag, up to its first ">", is searched for the color style. A
                // span with no ">" is returned unchanged.
                nTmpValue = sMsg.IndexOf(">", nIndex1);
                if (nTmpValue >= 0)
                {
                    string stmp1 = sMsg.Substring(nIndex1, nTmpValue - nIndex1 + 1);
                    int nIndex2 = stmp1.IndexOf("color:(");
                    int nTmpValue3 = 0;
                    if (nIndex2 >= 0)
                    {
                        // 7 is the length of "color:(", so the slice holds the text between the
                        // parentheses.
                        nTmpValue3 = stmp1.IndexOf(")", nIndex2 + 7);
                        if (nTmpValue3 >= 0)
                        {
                            string stmp2 = stmp1.Substring(nIndex2 + 7, nTmpValue3 - nIndex2 - 7);
                            string[] colors = stmp2.Split(',');
                            // Each component is written as two hex digits, so "255,0,16" becomes
                            // "FF0010" and a<span style="color:(255,0,16)">hi</span>b turns into
                            // a<color=#FF0010>hi</color>b. A color style that has no ")" or does
                            // not have exactly three parts falls through, and the string is
                            // returned unchanged at the end of the method.
                            if (colors.Length == 3)
                            {
                                string code = "";
                                for (int i = 0; i < colors.Length; i++)
                                {
                                    code += int.Parse(colors[i]).ToString("X2");
                                }
                                string sColor = "<color=#" + code + ">";
                                StringBuilder sb = new StringBuilder();
                                sb.Append(sMsg.Substring(0, nIndex1));
                                sb.Append(sColor);

                                string stmp3 = sMsg.Substring(nTmpValue + 1);
                                int nTmpValue2 = stmp3.IndexOf("</span>");
                                if (nTmpValue2 >= 0)
                                {
                                    sb.Append(stmp3.Substring(0, nTmpValue2));
                                    sb.Append("</color>");
                                    sb.Append(stmp3.Substring(nTmpValue2 + 7));
                                }
                                return FilterColorMsg(sb.ToString());//递归
                            }
                        }
                    }
                    else
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(sMsg.Substring(0, nIndex1));

                        string stmp3 = sMsg.Substring(nTmpValue + 1);
                        int nTmpValue2 = stmp3.IndexOf("</span>");
                        if (nTmpValue2 >= 0)
                        {
                            sb.Append(stmp3.Substring(0, nTmpValue2));
                            sb.Append(stmp3.Substring(nTmpValue2 + 7));
                        }
                        return FilterColorMsg(sb.ToString());//递归
                    }
                }
            }
        }
        catch (Exception e)
        {
            // A component that int.Parse rejects ends up here. The error is logged and the input
            // is returned as it was.
            Debug.LogError("Error in FilterMsg:" + e);
        }

        return sMsg;
    }

    public static bool HasSpanStyle(string sOriString, string sStyleName)
    {
        return sOriString.Contains("<span style=\"" + sStyleName);
    }

    static string s_sColorStr = "<color=#XXX>YYY</color>";
    /// <summary>
    /// This is plain placeholder substitution: CombineColor("FF0000", "Hi") gives
    /// "&lt;color=#FF0000&gt;Hi&lt;/color&gt;", so sColor is passed without the leading "#".
    /// </summary>
    public static string CombineColor(string sColor, string sAffect)
    {
        return s_sColorStr.Replace("XXX", sColor).Replace("YYY", sAffect);
    }

    //解析颜色
    public static SpanStyleColor ParsingSpanStyleColor(string sOriString)
    {
        //解析颜色
        SpanStyleColor spanStyleColor = new SpanStyleColor();
        spanStyleColor.bHas = false;
        if (sOriString.Length < 12)
        {
            return spanStyleColor;
        }
        spanStyleColor.nStartIndex = sOriString.IndexOf("<span style=\"color");
        if (spanStyleColor.nStartIndex < 0)
        {
            return spanStyleColor;
        }
        else
        {
            spanStyleColor.bHas = true;
        }
        {
            int nIndex1 = sOriString.IndexOf("(", spanStyleColor.nStartIndex);
            int nIndex2 = sOriString.IndexOf(")", spanStyleColor.nStartIndex);
            // Uses the first "(" and the first ")" after the span start, and requires at least two
            // characters between them. sColor gets two hex digits per component and stays null
            // when this check fails.
            if (nIndex1 > 0 && nIndex2 > 0 && (nIndex2 - nIndex1) > 2)
            {
                string sColorRGB = sOriString.Substring(nIndex1 + 1, nIndex2 - nIndex1 - 1);
                string[] colors = sColorRGB.Split(',');
                if (colors.Length == 3)
                {
                    spanStyleColor.sColor = string.Empty;
                    for (int i = 0; i < colors.Length; i++)
                    {
                        spanStyleColor.sColor += int.Parse(colors[i]).ToString("X2");
                    }
                }
            }
        }

        {
            // nEndIndex points at the final ">" of "</span>", or at the last character when there
            // is no closing tag, and nLength is end minus start. For <span
            // style="color:(1,2,3)">x</span> this gives start 0, end 35, length 35, sColor
            // "010203" and sAffect "x".
            int nIndex = sOriString.IndexOf("</span>", spanStyleColor.nStartIndex);
            if (nIndex < 0)
            {
                spanStyleColor.nEndIndex = sOriString.Length - 1;
            }
            else
            {
                spanStyleColor.nEndIndex = nIndex + 6;
            }
            spanStyleColor.nLength = spanStyleColor.nEndIndex - spanStyleColor.nStartIndex;
            int nIndex2 = sOriString.IndexOf(">", spanStyleColor.nStartIndex) + 1;
            // Without a closing tag nIndex is -1, so sAffect stays null.
            if (nIndex2 >= 0 && nIndex2 < nIndex)
            {
                spanStyleColor.sAffect = sOriString.Substring(nIndex2, nIndex - nIndex2);
            }
        }
        return spanStyleColor;
    }

    /// <summary>
    /// Runs the same scan as ParsingSpanStyleColor, but for any style name and without reading a
    /// color. Only the first span that begins with that name is read.
    /// </summary>
    public static SpanStyleNormal ParsingSpanStyleNormal(string sOriString, string sStyleName)
    {
        SpanStyleNormal spanStyleVip = new SpanStyleNormal();
        spanStyleVip.bHas = false;
        if (sOriString.Length < 12)
        {
            return spanStyleVip;
        }
        spanStyleVip.nStartIndex = sOriString.IndexOf("<span style=\"" + sStyleName);
        if (spanStyleVip.nStartIndex < 0)
        {
            return spanStyleVip;
        }
        else
        {
            spanStyleVip.bHas = true;
        }

        {
            int nIndex = sOriString.IndexOf("</span>", spanStyleVip.nStartIndex);
            if (nIndex < 0)
            {
                spanStyleVip.nEndIndex = sOriString.Length - 1;
            }
            else
            {
                spanStyleVip.nEndIndex = nIndex + 6;
            }
            spanStyleVip.nLength = spanStyleVip.nEndIndex - spanStyleVip.nStartIndex;
            int nIndex2 = sOriString.IndexOf(">", spanStyleVip.nStartIndex) + 1;
            if (nIndex2 >= 0 && nIndex2 < nIndex)
            {
                spanStyleVip.sAffect = sOriString.Substring(nIndex2, nIndex - nIndex2);
            }
        }
        return spanStyleVip;
    }
}

/// <summary>
/// When bHas is false, the only field that may be set is nStartIndex, which is -1 when a string
/// long enough to check had no span.
/// </summary>
public class SpanStyleColor
{
    public bool bHas;
    public string sColor;
    public int nStartIndex;
    public int nEndIndex;
    public int nLength;
    public string sAffect;
}
public class SpanStyleNormal
{
    public bool bHas;
    public int nStartIndex;
    public int nEndIndex;
    public int nLength;
    public string sAffect;
}

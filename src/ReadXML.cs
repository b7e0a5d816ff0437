/*
 * Parses the web shop's XML reply into pay items: every element with an id attribute or an id
 * child becomes one PayItemGold, and GetValue reads each field. Any parse failure, or a reply with
 * no items, returns Constant.c_sWebDataParsingError and leaves the caller's list untouched.
 * Success replaces the list and returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 解析web返回的XML数据
/// </summary>
public class ReadXML
{
    private const string TAG = "ReadXML-> ";

    /// <summary>
    /// 读取商城充值项，每个带 id 的节点(属性或子节点 id/amount/getjb/senddiamond)为一项；返回错误信息，成功为空串
    /// </summary>
    public static string ReadSCPayGold(string sXml, ref List<PayItemGold> liPayItem)
    {
        List<PayItemGold> liResult = new List<PayItemGold>();
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sXml);
            foreach (XmlNode node in doc.SelectNodes("//*[@id or id]"))
            {
                PayItemGold item = new PayItemGold();
                item.id = GetValue(node, "id");
                // A missing amount or getjb reads as an empty string, which Parse rejects, so the
                // whole read fails; only senddiamond defaults to 0 when absent.
                item.amount = double.Parse(GetValue(node, "amount"));
                item.getjb = int.Parse(GetValue(node, "getjb"));
                string sSend = GetValue(node, "senddiamond");
                item.senddiamond = sSend.Length > 0 ? int.Parse(sSend) : 0;
                liResult.Add(item);
            }
        }
        catch (Exception e)
        {
            Debug.Log(TAG + "ReadSCPayGold:" + e.Message);
            return Constant.c_sWebDataParsingError;
        }
        if (liResult.Count == 0)
        {
            return Constant.c_sWebDataParsingError;
        }
        liPayItem = liResult;
        return string.Empty;
    }

    static string GetValue(XmlNode node, string sName)
    {
        if (node.Attributes != null && node.Attributes[sName] != null)
        {
            return node.Attributes[sName].Value.Trim();
        }
        XmlNode child = node.SelectSingleNode(sName);
        return child != null ? child.InnerText.Trim() : string.Empty;
    }
}

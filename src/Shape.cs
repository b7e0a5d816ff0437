/*
 * Builds a shape from newline-separated text. The first line is the scene duration, parsed with
 * invariant culture so a dot is always the decimal point, and each later non-empty line becomes
 * one ShapePoint. The empty constructor leaves every field at its default.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class Shape
{
    public int iShapeID;
    public float fSceneDuration;
    public List<ShapePoint> liShapePoint;

    public Shape()
    { 
    }

    public Shape(int iShapeID, string sText)
    {
        this.iShapeID = iShapeID;

        string[] sArray = sText.Split('\n');

        this.fSceneDuration = float.Parse(sArray[0], System.Globalization.CultureInfo.InvariantCulture);

        List<ShapePoint> liSP = new List<ShapePoint>();
        for (int i = 1; i < sArray.Length; i++)
        {
            if (sArray[i].Length > 0)
            {
                liSP.Add(new ShapePoint(sArray[i]));
            }
        }
        liShapePoint = liSP;
    }
}

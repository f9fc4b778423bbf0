/*
 * Splits a text block into rows of comma-separated strings at construction, skipping lines that
 * start with '#', and answers lookups by zero-based row and column.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections;

public class Csv
{
    private ArrayList rows;
    private int       colCount;

    public Csv(string data)
    {
        rows = Parse(data);
    }

    public int GetRowsCount()
    {
        return rows.Count;
    }

    public int GetColumnsCount()
    {
        return colCount;
    }

    public string GetStringAt(int row, int col)
    {
        return GetRow(row)[col];
    }

    /// <summary>
    /// int.Parse throws FormatException on a cell that is blank or not numeric.
    /// </summary>
    public int GetIntAt(int row, int col)
    {
        return int.Parse(GetStringAt(row, col));
    }

    private string[] GetRow(int row)
    {
        return (string[])rows[row];
    }

    /// <summary>
    /// If reading throws, the message is logged and the rows read so far are returned, leaving
    /// colCount at 0.
    /// </summary>
    private ArrayList Parse(string data)
    {
        ArrayList allRows = new ArrayList();

        try
        {
            Encoding encoding = new UTF8Encoding();
            byte[] bytes = encoding.GetBytes(data);

            
            MemoryStream stream = new MemoryStream(bytes);
            
            StreamReader reader = new StreamReader(stream);
                
            string line = null;

            while((line = reader.ReadLine()) != null)
            {
                //Skip comments
                if(line.StartsWith("#"))
                    continue;

                // Every comma splits, even inside quotes, and empty fields are kept, so "a,,b"
                // gives three columns.
                string[] cols = line.Split(',');
                allRows.Add(cols);
            }

        }
        catch(Exception ex)
        {
            Utils.Log(ex.Message);
            return allRows;
        }

        // The column count comes from the first kept row only; later rows may have fewer cells,
        // and GetStringAt then throws.
        colCount = (allRows.Count == 0 ? 0 : ((string[])allRows[0]).Length);
        return allRows;    
    }
}

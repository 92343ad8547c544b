/*
 * Parses a CSV text resource into typed row objects. The first line supplies the column names, and
 * every later line becomes one T filled through MasterBase.Load. Quoted fields may hold commas,
 * doubled quotes and line breaks, which are rejoined by counting quote characters. All is null
 * until Load runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MasterTableBase<T> where T : MasterBase, new()
{
    protected List<T> masters;
    public List<T> All { get { return masters; } }

    public void Load(string filePath)
    {
        // データを取得する
        
        string csv = (Resources.Load (filePath, typeof(TextAsset)) as TextAsset).text;

        // テキスト全体を 1 行ずつ置換して、最終行の文字列を消す
        csv = csv.Trim().Replace("\r", string.Empty) + "\n";
        // The appended "\n" makes the last split entry empty. ParseLine drops it because splitting
        // an empty string yields one element.
        var lines = csv.Split('\n').ToList();

        // ヘッダー行の項目を取得する（IDなどの項目名が格納される）
        var headerElements = lines[0].Split(',');
        lines.RemoveAt(0);

        // 改行を含むデータを適切に対処する
        for (int i = 0; i < lines.Count; i++)
		{
            int count_contain_doubleQ = lines[i].Length - lines[i].Replace("\"", string.Empty).Length;
            // An odd quote count means a quoted field continues on the next line, so the two lines
            // are joined and i-- rechecks the result. For example, 1,"a and b",2 merge into one
            // line holding two quotes.
            if ( 1 == count_contain_doubleQ % 2 )
    	    {
                lines[i] = lines[i] + "\n" + lines[i + 1];
                lines.RemoveAt(i + 1);
                i--;
            }
        }


        // マスタを list に突っ込む
        masters = new List<T>();
        foreach (var line in lines)
        {
            ParseLine(line, headerElements);
        }
    }

    private void ParseLine(string line, string[] headerElements)
    {
        var elements = line.Split(',');
        // 空文字をパースすると 1つのみ空文字が入ったリストになるので除外する
        if (elements.Length == 1)
        {
            // This also drops any row with no comma, so a one-column table loads no rows.
            return;
        }
        var data = new List<string>(elements);

        // 改行と " が含まれた時、次の部分も取得する
        for (int i = 0; i < data.Count; i++)
        {
            int count_contain_doubleQ = data[i].Length - data[i].Replace("\"", string.Empty).Length;
            // An odd count means a comma inside quotes split the field. For example, the raw field
            // "a,""b""" splits into "a and ""b""", which get rejoined here.
            if ( 1 == count_contain_doubleQ % 2 )
    	    {
                data [i] = data [i] + "," + data [i + 1];
    	        data.RemoveAt( i + 1 );
                i--;
            }
        }

        // それでもまだ残ってしまった，行頭行末の「"」を排除する
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].StartsWith("\"") && data[i].EndsWith("\""))
            {
                data[i] = data[i].Substring(1, data[i].Length - 2);
			    // Continuing that example, stripping the outer quotes and collapsing the doubled
			    // quotes turns the field into a,"b".
			    data[i] = data[i].Replace("\"\"", "\"");
            }
        }

        if (data.Count != headerElements.Length)
        {
            UnityEngine.Debug.LogWarning(string.Format("can't load: {0}", line));
            foreach (var element in data)
            {
                UnityEngine.Debug.Log(element);
            }
            return;
        }

        var param = new Dictionary<string, string>();
        for (int i = 0; i < data.Count; i++)
        {
            // Add throws if the header repeats a column name.
            param.Add(headerElements[i], data[i]);
        }

        var master = new T();
        master.Load(param);
        this.masters.Add(master);
    }

}

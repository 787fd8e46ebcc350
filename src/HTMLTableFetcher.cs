/*
 * Downloads an HTML page from url when the component starts and shows its table as fixed-width
 * text in tableText. Start launches FetchHTMLTable as a coroutine. The coroutine waits for the GET
 * request and logs the error if it fails. Otherwise it removes line breaks and passes the markup
 * to FormatHTMLTable, whose result replaces the label's text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HTMLTableFetcher : MonoBehaviour
{
    public Text tableText;
    public string url = "https://belote-scores.example/tableau.php";

    void Start()
    {
        StartCoroutine(FetchHTMLTable());
    }

    private IEnumerator FetchHTMLTable()
    {
        using UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();

        if (www.result != UnityWebRequest.Result.Success)
        {
            Debug.Log("Erreur lors de la récupération du fichier HTML : " + www.error);
        }
        else
        {
            string htmlContent = www.downloadHandler.text;
            // Line breaks are removed because FormatHTMLTable later splits rows on '\n', and any
            // newline left over from the source would start a spurious row.
            htmlContent = htmlContent.Replace("\r", "").Replace("\n", "");
            string formattedTable = FormatHTMLTable(htmlContent);
            tableText.text = formattedTable;
        }
    }

    private string FormatHTMLTable(string htmlContent)
    {
        // Only exact lowercase tags without attributes are recognised. For example,
        // <table><tr><td>Nord</td><td>120</td></tr></table> becomes "\n\tNord\t120", which the
        // steps below turn into "Nord      \t120       \n".
        string formattedTable = htmlContent.Replace("<table>", "").Replace("</table>", "");
        formattedTable = formattedTable.Replace("<tr>", "\n").Replace("</tr>", "");
        formattedTable = formattedTable.Replace("<td>", "\t").Replace("</td>", "");

        // Séparer les colonnes pour chaque ligne
        string[] rows = formattedTable.Split('\n');
        List<string[]> columns = new List<string[]>();
        // Le texte avant le premier <tr>, et avant le premier <td> de chaque ligne, n'est pas une cellule
        foreach (string row in rows.Skip(1))
        {
            columns.Add(row.Split('\t').Skip(1).ToArray());
        }

        // Formater chaque colonne pour avoir 10 caractères
        formattedTable = "";
        foreach (string[] row in columns)
        {
            for (int i = 0; i < row.Length; i++)
            {
                string column = row[i].Trim();
                if (column.Length > 10)
                {
                    column = column.Substring(0, 10);
                }
                formattedTable += column.PadRight(10);
                if (i < row.Length - 1)
                {
                    formattedTable += "\t";
                }
            }
            formattedTable += "\n";
        }

        return formattedTable;
    }
}

/*
 * Loads five text files from StreamingAssets into static string arrays that scene controllers read
 * by index through the get methods. Start launches one coroutine per file. Each coroutine reads
 * through WWW when the path is a URL and with File.ReadAllText otherwise, then splits the text on
 * that file's separator. An array stays null until its file has been read. Because the fields are
 * static, they outlive this object and every scene shares them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
public class FileLoader : MonoBehaviour
{
    public static string[] falResults;
    public static string[] ghazalResults;
    public static string[] tafsirResults;
    public static string[] gheteResults;
    public static string[] robaieeResults;
 
    private void Start()
    {
        StartCoroutine(LoadFalData());
        StartCoroutine(LoadGhazalData());
        StartCoroutine(LoadTafsirData());
        StartCoroutine(LoadGheteData());
        StartCoroutine(LoadRobaieeData());
    }

    IEnumerator LoadFalData()
    {
        
        string filePath = Path.Combine(Application.streamingAssetsPath, "falha.txt");
        string result;

        // Paths containing "://", such as StreamingAssets inside an Android package, can't be read
        // with File, so WWW fetches them and the coroutine yields until done; the File branch
        // finishes synchronously inside Start.
        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            result = www.text;
        }
        else
            result = File.ReadAllText(filePath);
        // Fal entries are one per line; ghazal, ghete and robaiee entries are split on '#', tafsir
        // entries on '*'.
        falResults = result.Split('\n');
    }

    IEnumerator LoadGhazalData()
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, "ghazalha.txt");
        string result;

        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            result = www.text;
        }
        else
            result = File.ReadAllText(filePath);
        ghazalResults = result.Split('#');
    }

    IEnumerator LoadTafsirData()
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, "tafsirha.txt");
        string result;

        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            result = www.text;
        }
        else
            result = File.ReadAllText(filePath);
        tafsirResults = result.Split('*');
    }

    IEnumerator LoadGheteData()
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, "gheteha.txt");
        string result;

        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            result = www.text;
        }
        else
            result = File.ReadAllText(filePath);
        gheteResults = result.Split('#');
    }
    IEnumerator LoadRobaieeData()
    {
        string filePath = Path.Combine(Application.streamingAssetsPath, "robaieeha.txt");
        string result;

        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            result = www.text;
        }
        else
            result = File.ReadAllText(filePath);
        robaieeResults = result.Split('#');
    }

    /// <summary>
    /// The getters index the arrays directly, so a call before loading, or with a number outside
    /// 0..Length-1, throws.
    /// </summary>
    public static string getFal(int number)
    {
        return falResults[number];
    }

    public static string getGhazal(int number)
    {
        return ghazalResults[number];
    }
    public static string getTafsir(int number)
    {
        return tafsirResults[number];
    }
    public static string getGhete(int number)
    {
        return gheteResults[number];
    }
    public static string getRobaiee(int number)
    {
        // Logs the requested number and the array length to the console before indexing.
        print(number);
        print(robaieeResults.Length);
        return robaieeResults[number];
    }

}

/*
 * Reads timed requests from listconfig.txt, lists their labels in one text block and their times
 * and URLs in another, and sends an HTTP request to an entry's URL at its start time or when one
 * of the first three buttons is pressed. Start must call CountLines before allocating the arrays,
 * because their length is numcommands. Only after that does OpenList fill them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class UIlist : MonoBehaviour
{

    public Canvas menu;
    WWW www;

    string[] labels;
    string[] httpurl;
    string[] startTime;
    string[] configfile;
    bool readfile = false;
    bool triggered = true;
    bool clock = true;

    string currentTime;
    int numcommands;
    string displaylist;
    string displaytime;

    void Start()
    {
        CountLines("listconfig.txt");
        labels = new string[numcommands];
        httpurl = new string[numcommands];
        startTime = new string[numcommands];
        // configfile has room for 4096 lines, regardless of numcommands.
        configfile = new string[4096];


        currentTime = System.DateTime.Now.ToString("hh:mm:ss tt");

        OpenList("listconfig.txt");

        for (int i = 0; i < numcommands; i++)
        {

            // displaylist and displaytime start null, and C# concatenation treats null as empty,
            // so the first entry appends cleanly. Each entry adds one line to each block, the
            // second holding the time, a space, then the URL.
            displaylist += labels[i] + Environment.NewLine;
            displaytime += startTime[i] + " " + httpurl[i] + Environment.NewLine;

        }

        GameObject.Find("List").GetComponent<UnityEngine.UI.Text>().text = displaylist;
        GameObject.Find("Time").GetComponent<UnityEngine.UI.Text>().text = displaytime;

    }

    void Update()
    {

        GameObject.Find("Clock").GetComponent<UnityEngine.UI.Text>().text = System.DateTime.Now.ToString("hh:mm:ss tt");

        //Close the clock check
        if (currentTime != System.DateTime.Now.ToString("hh:mm:ss tt"))
        {
            clock = true;
            Debug.Log("clock = true");
        }

        //Time Stuff
        if (clock)
        {
            for (int i = 0; i < numcommands; i++)
            {
                if (System.DateTime.Now.ToString("hh:mm:ss tt") == startTime[i])
                {
                    Debug.Log("start");
                    StartCoroutine(openurl(httpurl[i]));
                }

            }

            clock = false;
            currentTime = System.DateTime.Now.ToString("hh:mm:ss tt");
        }



    }

    //Open the other web page
    IEnumerator openurl(string urltoget)
    {

        using (WWW www = new WWW(urltoget))
        {
            yield return www;
        }

    }

    /// <summary>
    /// Counts every line, including the leading four, and divides by 4 with integer division, so 14
    /// lines give 3 entries.
    /// </summary>
    void CountLines(string path)
    {
        StreamReader reader = new StreamReader(path);
        string line = string.Empty;
        int j = 0;
        while ((line = reader.ReadLine()) != null)
        {
            j++;

        }

        numcommands = j / 4;
        Debug.Log(numcommands);

        reader.Close();

    }

    void OpenList(string path)
    {
        StreamReader reader = new StreamReader(path);
        string line = string.Empty;
        int j = 0;
        while ((line = reader.ReadLine()) != null)
        {
            configfile[j] = line;
            j++;

        }
        reader.Close();



        for (int i = 0; i < numcommands; i++)
        {
            labels[i] = configfile[(4 + i * 4)];
            httpurl[i] = configfile[(5 + i * 4)];
            startTime[i] = configfile[(6 + i * 4)];
        }

    }



    /// <summary>
    /// Only entries 0 to 2 have button handlers; later entries run only on schedule.
    /// </summary>
    public void ButtonPress1()
    {
        StartCoroutine(openurl(httpurl[0]));

    }
    public void ButtonPress2()
    {
        StartCoroutine(openurl(httpurl[1]));
    }
    public void ButtonPress3()
    {
        StartCoroutine(openurl(httpurl[2]));
    }

    public void InfoLink()
    {
        Application.OpenURL("http://www.infosite.example/httpmatrix.htm");
    }
}

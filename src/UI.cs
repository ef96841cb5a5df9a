/*
 * Loads nine request entries from a line-based text file, shows their labels and times on the
 * canvas, and sends an HTTP request to an entry's URL in three cases: when its button is pressed,
 * when the matching keypad key is pressed, or when the clock reaches its start or end time. Start
 * calls OpenList, which fills the httpurl, startTime and endTime arrays. Update, the ButtonPress
 * methods and the schedule check all read those arrays. Update redraws the clock every frame and
 * runs the schedule check once per displayed second, and Refresh rereads the same file.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class UI : MonoBehaviour
{

    public Canvas menu;
    WWW www;

    /// <summary>
    /// These three arrays are indexed by entry, 0 to 8, matching Button1 to Button9 and Keypad1 to
    /// Keypad9.
    /// </summary>
    string[] httpurl;
    string[] startTime;
    string[] endTime;
    /// <summary>
    /// Raw config lines by line index, with room for 255 lines.
    /// </summary>
    string[] configfile;
    bool readfile = false;
    bool triggered = true;
    bool clock = true;

    /// <summary>
    /// Holds the last time string the schedule ran for, so Update can notice when a new second
    /// begins.
    /// </summary>
    string currentTime;

    void Start()
    {
        httpurl = new string[9];
        startTime = new string[9];
        endTime = new string[9];
        configfile = new string[255];

        // The format "hh:mm:ss tt" gives a 12-hour time with an AM/PM designator, such as 03:07:09
        // PM in an English culture. Start and end times in the file must match this text exactly.
        currentTime = System.DateTime.Now.ToString("hh:mm:ss tt");

        OpenList("defaultconfig.txt");


    }

    void Update()
    {

        GameObject.Find("Clock").GetComponent<UnityEngine.UI.Text>().text = System.DateTime.Now.ToString("hh:mm:ss tt");

        // GetKeyUp is true only on the frame the key is released, so each press sends one request;
        // keypad key N maps to entry N-1.
        if (Input.GetKeyUp(KeyCode.Keypad1))
        {

            StartCoroutine(openurl(httpurl[0]));
        }
        if (Input.GetKeyUp(KeyCode.Keypad2))
        {
            StartCoroutine(openurl(httpurl[1]));
        }
        if (Input.GetKeyUp(KeyCode.Keypad3))
        {
            StartCoroutine(openurl(httpurl[2]));
        }
        if (Input.GetKeyUp(KeyCode.Keypad4))
        {
            StartCoroutine(openurl(httpurl[3]));
        }
        if (Input.GetKeyUp(KeyCode.Keypad5))
        {
            StartCoroutine(openurl(httpurl[4]));
        }
        if (Input.GetKeyUp(KeyCode.Keypad6))
        {
            StartCoroutine(openurl(httpurl[5]));
        }
        if (Input.GetKeyUp(KeyCode.Keypad7))
        {
            StartCoroutine(openurl(httpurl[6]));
        }
        if (Input.GetKeyUp(KeyCode.Keypad8))
        {
            StartCoroutine(openurl(httpurl[7]));
        }
        if (Input.GetKeyUp(KeyCode.Keypad9))
        {
            StartCoroutine(openurl(httpurl[8]));
        }



        //Close the clock check
        if (currentTime != System.DateTime.Now.ToString("hh:mm:ss tt"))
        {
            clock = true;
            Debug.Log("clock = true");
        }

        //Time Stuff
        if (clock)
        {
            for (int i = 0; i < 9; i++)
            {
                if (System.DateTime.Now.ToString("hh:mm:ss tt") == startTime[i])
                {
                    Debug.Log("start");
                    StartCoroutine(openurl(httpurl[i]));
                }
                if (System.DateTime.Now.ToString("hh:mm:ss tt") == endTime[i])
                {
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

        // Sends a GET to the URL and suspends the coroutine until it finishes; the response is not
        // read, and the using block disposes the request afterwards.
        using (WWW www = new WWW(urltoget))
        {
            yield return www;
        }

    }

    void OpenList(string path)
    {

        // The whole file is read into configfile first, one line per index, and fields are then
        // picked by fixed offsets.
        StreamReader reader = new StreamReader(path);
        string line = string.Empty;
        int j = 0;
        while ((line = reader.ReadLine()) != null)
        {
            configfile[j] = line;
            j++;

        }
        reader.Close();

        GameObject.Find("Button1Text").GetComponent<UnityEngine.UI.Text>().text = configfile[5];
        GameObject.Find("Button2Text").GetComponent<UnityEngine.UI.Text>().text = configfile[10];
        GameObject.Find("Button3Text").GetComponent<UnityEngine.UI.Text>().text = configfile[15];
        GameObject.Find("Button4Text").GetComponent<UnityEngine.UI.Text>().text = configfile[20];
        GameObject.Find("Button5Text").GetComponent<UnityEngine.UI.Text>().text = configfile[25];
        GameObject.Find("Button6Text").GetComponent<UnityEngine.UI.Text>().text = configfile[30];
        GameObject.Find("Button7Text").GetComponent<UnityEngine.UI.Text>().text = configfile[35];
        GameObject.Find("Button8Text").GetComponent<UnityEngine.UI.Text>().text = configfile[40];
        GameObject.Find("Button9Text").GetComponent<UnityEngine.UI.Text>().text = configfile[45];



        for (int i = 0; i < 9; i++)
        {
            // configfile is allocated once in Start and never cleared. After Refresh with a
            // shorter file, indices past its end still hold lines from the earlier read; on the
            // first read they are null.
            httpurl[i] = configfile[(6 + i * 5)];
            startTime[i] = configfile[(7 + i * 5)];
            endTime[i] = configfile[(8 + i * 5)];
        }



        // A start or end line of exactly "None" leaves that label unchanged, so after Refresh it
        // keeps its earlier text. The stored time is still "None", which never equals a time
        // string, so it never fires.
        if (configfile[7] != "None")
        {
            GameObject.Find("Button1Start").GetComponent<UnityEngine.UI.Text>().text = configfile[7];
        }
        if (configfile[8] != "None")
        {
            GameObject.Find("Button1End").GetComponent<UnityEngine.UI.Text>().text = configfile[8];

        }

        if (configfile[12] != "None")
        {
            GameObject.Find("Button2Start").GetComponent<UnityEngine.UI.Text>().text = configfile[12];
        }
        if (configfile[13] != "None")
        {
            GameObject.Find("Button2End").GetComponent<UnityEngine.UI.Text>().text = configfile[13];

        }

        if (configfile[17] != "None")
        {
            GameObject.Find("Button3Start").GetComponent<UnityEngine.UI.Text>().text = configfile[17];
        }
        if (configfile[18] != "None")
        {
            GameObject.Find("Button3End").GetComponent<UnityEngine.UI.Text>().text = configfile[18];

        }

        if (configfile[22] != "None")
        {
            GameObject.Find("Button4Start").GetComponent<UnityEngine.UI.Text>().text = configfile[22];
        }
        if (configfile[23] != "None")
        {
            GameObject.Find("Button4End").GetComponent<UnityEngine.UI.Text>().text = configfile[23];

        }

        if (configfile[27] != "None")
        {
            GameObject.Find("Button5Start").GetComponent<UnityEngine.UI.Text>().text = configfile[27];
        }
        if (configfile[28] != "None")
        {
            GameObject.Find("Button5End").GetComponent<UnityEngine.UI.Text>().text = configfile[28];

        }

        if (configfile[32] != "None")
        {
            GameObject.Find("Button6Start").GetComponent<UnityEngine.UI.Text>().text = configfile[32];
        }
        if (configfile[33] != "None")
        {
            GameObject.Find("Button6End").GetComponent<UnityEngine.UI.Text>().text = configfile[33];

        }

        if (configfile[37] != "None")
        {
            GameObject.Find("Button7Start").GetComponent<UnityEngine.UI.Text>().text = configfile[37];
        }
        if (configfile[38] != "None")
        {
            GameObject.Find("Button7End").GetComponent<UnityEngine.UI.Text>().text = configfile[38];

        }

        if (configfile[42] != "None")
        {
            GameObject.Find("Button8Start").GetComponent<UnityEngine.UI.Text>().text = configfile[42];
        }
        if (configfile[43] != "None")
        {
            GameObject.Find("Button8End").GetComponent<UnityEngine.UI.Text>().text = configfile[43];

        }

        if (configfile[47] != "None")
        {
            GameObject.Find("Button9Start").GetComponent<UnityEngine.UI.Text>().text = configfile[47];
        }
        if (configfile[48] != "None")
        {
            GameObject.Find("Button9End").GetComponent<UnityEngine.UI.Text>().text = configfile[48];

        }


    }



    /// <summary>
    /// ButtonPressN requests entry N-1's URL, the same as Keypad N, and relies on OpenList having
    /// filled httpurl.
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
    public void ButtonPress4()
    {
        StartCoroutine(openurl(httpurl[3]));
    }
    public void ButtonPress5()
    {
        StartCoroutine(openurl(httpurl[4]));
    }
    public void ButtonPress6()
    {
        StartCoroutine(openurl(httpurl[5]));
    }
    public void ButtonPress7()
    {
        StartCoroutine(openurl(httpurl[6]));
    }
    public void ButtonPress8()
    {
        StartCoroutine(openurl(httpurl[7]));
    }
    public void ButtonPress9()
    {
        StartCoroutine(openurl(httpurl[8]));
    }

    /// <summary>
    /// Rereads the file into the same arrays; requests already started keep the URL string they
    /// were given.
    /// </summary>
    public void Refresh()
    {
        OpenList("defaultconfig.txt");
    }

    /// <summary>
    /// Opens a fixed page through Application.OpenURL rather than the WWW request used for entries.
    /// </summary>
    public void InfoLink()
    {
        Application.OpenURL("http://www.infosite.example/httpmatrix.htm");
    }

}

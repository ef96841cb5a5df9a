/*
 * Runs the UI panel in its own process through Panel, with a defaultconfig.txt whose slot
 * addresses point at the test's listener. Each test types lines the example turns into clicks,
 * keypad releases or messages, then checks the printed Texts, the recorded calls or the OpenURL
 * line.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;

public class UITests
{
    /// <summary>
    /// The config is written before the process starts so that it is already in the working folder
    /// when the panel is started.
    /// </summary>
    static Panel Start(string label1 = "Label1", string start1 = "None", string end1 = "None")
    {
        Panel panel = new Panel();
        panel.Write("defaultconfig.txt", panel.UIConfig(label1, start1, end1));
        panel.Start("UI");
        return panel;
    }

    [Fact]
    public void StartShowsLabelsAndTimes()
    {
        using Panel panel = Start("Label1", "01:00:00 AM", "02:00:00 AM");
        // Slot 2's times are "None", and the panel is expected to print them as empty Start and
        // End Texts.
        Assert.True(panel.Shows("Button1Text: Label1\nButton1Start: 01:00:00 AM\nButton1End: 02:00:00 AM\n"
            + "Button2Text: Label2\nButton2Start: \nButton2End: \n"));
        Assert.True(panel.Shows("Button9Text: Label9\n"));
    }

    [Fact]
    public void ButtonCallsItsSlot()
    {
        using Panel panel = Start();
        panel.Type("ButtonPress1");
        panel.Type("ButtonPress2");
        // Called sorts by path, so the order in which the two requests arrive does not matter.
        Assert.Equal(new[] { "/slot1", "/slot2" }, panel.Called(2).Select(c => c.Path));
    }

    [Fact]
    public void KeypadKeyCallsItsSlot()
    {
        using Panel panel = Start();
        panel.Type("Keypad3");
        Assert.Equal(new[] { "/slot3" }, panel.Called(1).Select(c => c.Path));
    }

    [Fact]
    public void StartAndEndTimesCallTheSlotOnceEach()
    {
        // A whole second three to four seconds away: at 10:00:00.700 this gives 10:00:03.000 and
        // an end of 10:00:05.000, written as "hh:mm:ss tt" like the config.
        DateTime start = Panel.SecondsAhead(3);
        DateTime end = start.AddSeconds(2);
        using Panel panel = Start("Label1", start.ToString("hh:mm:ss tt"), end.ToString("hh:mm:ss tt"));
        // Sleeps until 1.5 s past the end time, when both times should have fired.
        Thread.Sleep(end.AddSeconds(1.5) - DateTime.Now);
        var calls = panel.Called(2);
        Assert.Equal(new[] { "/slot1", "/slot1" }, calls.Select(c => c.Path));
        Assert.InRange(calls[0].Time, start, start.AddSeconds(1.5));
        Assert.InRange(calls[1].Time, end, end.AddSeconds(1.5));
    }

    [Fact]
    public void RefreshShowsTheEditedFile()
    {
        using Panel panel = Start();
        Assert.True(panel.Shows("Button1Text: Label1\n"));
        // The file is rewritten while the process runs; only the typed Refresh should make the new
        // label appear.
        panel.Write("defaultconfig.txt", panel.UIConfig("Changed"));
        panel.Type("Refresh");
        Assert.True(panel.Shows("Button1Text: Changed\n"));
    }

    [Fact]
    public void InfoLinkOpensTheInfoPage()
    {
        using Panel panel = Start();
        panel.Type("InfoLink");
        Assert.True(panel.Shows("OpenURL http://www.infosite.example/httpmatrix.htm\n"));
    }

    [Fact]
    public void ClockShowsTheTime()
    {
        using Panel panel = Start();
        panel.Type("Refresh");
        // The Clock is only reprinted after a typed line, so this accepts the current or the
        // previous second in case the print fell just before a second boundary.
        Assert.True(Panel.Until(() => new[] { 0, -1 }.Any(
            s => panel.Output.Contains("Clock: " + DateTime.Now.AddSeconds(s).ToString("hh:mm:ss tt") + "\n"))));
    }
}

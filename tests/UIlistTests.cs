/*
 * Runs the list panel in its own process through Panel, with a listconfig.txt of entries whose
 * addresses point at the test's listener. The tests check the printed List and Time Texts, the
 * calls made by typed button presses or by an entry's time, and the OpenURL line.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;

public class UIlistTests
{
    static Panel Start(params string[] times)
    {
        Panel panel = new Panel();
        panel.Write("listconfig.txt", panel.ListConfig(times));
        panel.Start("UIlist");
        return panel;
    }

    [Fact]
    public void StartListsTheEntries()
    {
        using Panel panel = Start("01:00:00 AM", "02:00:00 AM", "03:00:00 AM");
        // The List Text holds one label a line and Draw adds its own newline, so a blank line ends
        // each Text; Time lines pair each time with its address.
        Assert.True(panel.Shows("List: Entry1\nEntry2\nEntry3\n\nTime: 01:00:00 AM " + panel.Url + "entry1\n"
            + "02:00:00 AM " + panel.Url + "entry2\n03:00:00 AM " + panel.Url + "entry3\n\n"));
    }

    [Fact]
    public void FileWithoutItsLastLineStillGivesThreeEntries()
    {
        using Panel panel = new Panel();
        // Three entries make 3 + 12 = 15 lines, so Take(14) drops the last entry's time line.
        panel.Write("listconfig.txt", panel.ListConfig("None", "None", "None").Take(14));
        panel.Start("UIlist");
        Assert.True(panel.Shows("List: Entry1\nEntry2\nEntry3\n\n"));
    }

    [Fact]
    public void ButtonsCallTheirEntries()
    {
        using Panel panel = Start("None", "None", "None");
        panel.Type("ButtonPress1");
        panel.Type("ButtonPress3");
        Assert.Equal(new[] { "/entry1", "/entry3" }, panel.Called(2).Select(c => c.Path));
    }

    [Fact]
    public void TimeCallsTheEntryOnce()
    {
        DateTime time = Panel.SecondsAhead(3);
        using Panel panel = Start("None", time.ToString("hh:mm:ss tt"), "None");
        Thread.Sleep(time.AddSeconds(1.5) - DateTime.Now);
        var calls = panel.Called(1);
        // Only entry 2 has a time; the "None" entries are expected never to be called.
        Assert.Equal(new[] { "/entry2" }, calls.Select(c => c.Path));
        Assert.InRange(calls[0].Time, time, time.AddSeconds(1.5));
    }

    [Fact]
    public void InfoLinkOpensTheInfoPage()
    {
        using Panel panel = Start("None", "None", "None");
        panel.Type("InfoLink");
        Assert.True(panel.Shows("OpenURL http://www.infosite.example/httpmatrix.htm\n"));
    }
}

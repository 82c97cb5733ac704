/*
 * Checks two rule pieces: reading a named CSV into typed rows keyed by column, and a radio station
 * that reveals a report's words as it is tuned and blends a good and a bad sound by how close the
 * tuning is.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void CsvReaderKeepsQuotedCommasAndQuotesAndConvertsNumbers()
    {
        // Quoted cells must keep their commas and inner quotes, whole numbers must come back as
        // int and decimals as float, and a cell that is not a number stays a string.
        List<Dictionary<string, object>> rows = CSVReader.Read("quoted test");
        Assert.Equal(2, rows.Count);
        Assert.Equal("Hello, \"friend\"", rows[0]["Text"]);
        Assert.Equal(7, rows[0]["Score"]);
        Assert.Equal(0.5f, rows[0]["Rate"]);
        Assert.Equal(-2, rows[1]["Score"]);
        Assert.Equal("x", rows[1]["Rate"]);
    }

    [Fact]
    public void StationPassesClearWordsWhenCloseNoiseWhenOffAndNothingOutOfRange()
    {
        PlayerLoop.NewScene();
        RadioTextConverter radio = new GameObject("Radio").AddComponent<RadioTextConverter>();
        radio.goodSound = radio.gameObject.AddComponent<AudioSource>();
        radio.badSound = radio.gameObject.AddComponent<AudioSource>();
        radio.textReadTime = 3f;
        Raport raport = new Raport("one two three", "in", "out", 1, -1);
        // Building the station writes its frequency back into the report through the ref
        // parameter, so the report reads 80 Hz afterwards.
        Frequency station = new Frequency(80f, 60f, 130f, 5f, ref raport);
        Assert.Equal(80f, raport.Hz);
        // One second at 80.4 Hz reveals the first word clearly, and a second at 90 Hz adds
        // nothing.
        station.Update(1f, 80.4f);
        station.Update(1f, 90f);
        Assert.Equal("one", station.GetResultText());
        // At 83 Hz the second word appears only as three non-letter characters.
        station.Update(1f, 83f);
        Assert.Matches("^one [^a-z]{3}$", station.GetResultText());
        Assert.False(station.isEndReached());
        station.Update(1f, 80f);
        Assert.Equal("three", station.GetResultText().Split(' ')[2]);
        Assert.True(station.isEndReached());
        // One hertz off the station should give 0.8 good and 0.2 bad volume.
        station.UpdateSound(81f);
        Assert.Equal(0.8f, radio.goodSound.volume, 4);
        Assert.Equal(0.2f, radio.badSound.volume, 4);
    }
}

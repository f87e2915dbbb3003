using System;

//Class for storing player score date
public class MyScoreItem
{
    //Set current date and score
    public MyScoreItem(int points)
    {
        // Stores the UTC calendar day only, so all scores of one day share the same Date.
        this.Date = DateTime.UtcNow.Date;
        this.Points = points;
    }

    //Date time of moment when score points were changed
    public DateTime Date { get; set; }
    //Current gaming score
    public int Points { get; set; }
}

/// <summary>
/// This class is for the map generation. 
/// </summary>
public struct Point
{
    public int x;
    public int y;

    public Point(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// Instance property, so it needs an existing Point; it always returns 0:0.
    /// </summary>
    public Point zero
    {
        get { return new Point(0, 0); }
    }

    //Returns current point as a string
    public override string ToString()
    {
        return string.Format("{0}:{1}", this.x, this.y);
    }

    //Overridden Operators

    public override bool Equals(object obj)
    {
        // Unboxing cast: a null or non-Point argument throws instead of returning false.
        Point pt = (Point)obj;
        return pt.x == x && pt.y == y;
    }

    public override int GetHashCode()
    {
        // Shifting y keeps points like 1:2 and 2:1 from always colliding.
        return x.GetHashCode() ^ (y.GetHashCode() << 16);
    }

    public static bool operator ==(Point p1, Point p2)
    {
        return p1.x == p2.x && p1.y == p2.y;
    }

    public static bool operator !=(Point p1, Point p2)
    {
        return p1.x != p2.x || p1.y != p2.y;
    }
}

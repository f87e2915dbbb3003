using System;

/// <summary>
/// Represents Money for the Player account
/// </summary>
public class Money
{
    /// <summary>
    /// Initializes a new instance of the <see cref="Money"/> class.
    /// </summary>
    public Money() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="Money"/> class.
    /// </summary>
    /// <param name="real">Real money value.</param>
    /// <param name="virtual">Virtual money value.</param>
    public Money(int real, int @virtual)
    {
        this.Real = real;
        this.Virtual = @virtual;
    }

    /// <summary>
    /// Gets the real money value.
    /// </summary>
    /// <value>The real money value.</value>
    public int Real { get; private set; }

    /// <summary>
    /// Gets the virtual money value.
    /// </summary>
    /// <value>The virtual money value.</value>
    public int Virtual { get; private set; }

    /// <summary>
    /// Adds another instance of <see cref="Money"/>.
    /// </summary>
    /// <param name="value">Positive<see cref="Money"/> value to add.</param>
    public void Add(Money value)
    {
        // Add accepts only non-negative amounts, so it can never be used to reduce a balance.
        AssertUtils.NotNull(value, "value");
        AssertUtils.IsValidArg(value.Real >= 0, "value.Real");
        AssertUtils.IsValidArg(value.Virtual >= 0, "value.Virtual");

        // add
        this.Real += value.Real;
        this.Virtual += value.Virtual;
    }

    /// <summary>
    /// Subtracts other instance of <see cref="Money"/>.
    /// </summary>
    /// <param name="value"><see cref="Money"/> value to subtract.</param>
    public void Subtract(Money value)
    {
        // Both parts must be non-negative; a negative amount would otherwise raise the balance
        // through subtraction.
        AssertUtils.NotNull(value, "value");
        AssertUtils.IsValidArg(value.Real >= 0, "value.Real");
        AssertUtils.IsValidArg(value.Virtual >= 0, "value.Virtual");

        // Each part is checked before either is changed, so a failed subtraction leaves the
        // balance untouched.
        if (value.Real > this.Real)
        {
            throw new InvalidOperationException("The subtracted Real value is greater than the current Real value.");
        }

        // Example: balance Virtual 5 minus Virtual 7 throws here and Real stays unchanged even if
        // it could cover its part.
        if (value.Virtual > this.Virtual)
        {
            throw new InvalidOperationException("The subtracted Virtual value is greater than the current Virtual value.");
        }

        // substract
        this.Real -= value.Real;
        this.Virtual -= value.Virtual;
    }

    /// <summary>
    /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
    /// <returns>
    /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
    /// </returns>
    /// <exception cref="T:System.NullReferenceException">
    /// The <paramref name="obj"/> parameter is null.
    /// </exception>
    public override bool Equals(object obj)
    {
        // A non-Money obj becomes null through "as", so the result is false rather than a cast
        // exception.
        return this == (obj as Money);
    }

    /// <summary>
    /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        // Hash combines both parts in order, e.g. Real 2, Virtual 3 gives (17*37+2)*37+3 = 23350.
        int hash = 17;

        hash = 37 * hash + this.Real.GetHashCode();
        hash = 37 * hash + this.Virtual.GetHashCode();

        return hash;
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </returns>
    public override string ToString()
    {
        return string.Format("Real {0}, Virtual {1}", this.Real, this.Virtual);
    }

    /// <summary>
    /// Value equality: two nulls are equal, null and non-null are not, otherwise both parts must
    /// match.
    /// </summary>
    public static bool operator ==(Money lhs, Money rhs)
    {
        if (object.ReferenceEquals(lhs, null))
        {
            return object.ReferenceEquals(rhs, null);
        }

        if (object.ReferenceEquals(rhs, null))
        {
            return false;
        }

        return lhs.Virtual == rhs.Virtual && lhs.Real == rhs.Real;
    }

    public static bool operator !=(Money lhs, Money rhs)
    {
        return !(lhs == rhs);
    }
}

using System.Globalization;

public static class DecimalExtension
{
    /// <summary>
    /// The amount as it is, with no rounding, followed by the currency code: 4.975 and "USD" give
    /// "4.975 USD".
    /// </summary>
    public static string FormatCurrency(this decimal amount, string isoCurrencyCode)
    {
        return amount.ToString(CultureInfo.InvariantCulture) + " " + isoCurrencyCode;
    }
}

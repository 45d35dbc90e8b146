namespace Example.Components;

/// <summary>
/// Sample records: sales of products by continent and country, with the growth of each.
/// </summary>
public class Sale
{
    public string Continent { get; set; } = string.Empty;

    public string Country { get; set; } = string.Empty;

    public string Product { get; set; } = string.Empty;

    public double Sales { get; set; }

    public double Growth { get; set; }
}

/// <summary>
/// The sample data set (kept out of <see cref="Sale"/>: the TreeMap reads every property of a record).
/// </summary>
public static class Sales
{
    public static List<Sale> All { get; } = new()
    {
        new() { Continent = "Europe", Country = "Germany", Product = "Cars", Sales = 420, Growth = 3 },
        new() { Continent = "Europe", Country = "Germany", Product = "Machines", Sales = 300, Growth = 6 },
        new() { Continent = "Europe", Country = "France", Product = "Wine", Sales = 310, Growth = 11 },
        new() { Continent = "Europe", Country = "France", Product = "Cheese", Sales = 150, Growth = 2 },
        new() { Continent = "Asia", Country = "Japan", Product = "Electronics", Sales = 520, Growth = 4 },
        new() { Continent = "Asia", Country = "Japan", Product = "Cars", Sales = 380, Growth = 14 },
        new() { Continent = "Asia", Country = "India", Product = "Software", Sales = 380, Growth = 13 },
        new() { Continent = "Asia", Country = "India", Product = "Tea", Sales = 120, Growth = 8 },
        new() { Continent = "America", Country = "USA", Product = "Software", Sales = 640, Growth = 5 },
        new() { Continent = "America", Country = "USA", Product = "Grain", Sales = 200, Growth = 7 },
        new() { Continent = "America", Country = "Brazil", Product = "Coffee", Sales = 170, Growth = 12 },
        new() { Continent = "America", Country = "Brazil", Product = "Grain", Sales = 120, Growth = 9 },
    };
}

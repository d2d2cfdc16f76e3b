// Stand-in for Google's reverse geocoding (XML): answers the nearest place of a small bundled
// table (places.csv: lat,lng,postal_code,formatted_address) in the shape of a GeocodeResponse.
using System.Globalization;
using System.Security;

public class Geocode
{
    readonly List<(double lat, double lng, string pin, string address)> places = new();

    public Geocode(string file)
    {
        foreach (var line in File.ReadLines(file).Skip(1))
        {
            var p = line.Split(',', 4);
            places.Add((double.Parse(p[0], CultureInfo.InvariantCulture), double.Parse(p[1], CultureInfo.InvariantCulture), p[2], p[3].Trim('"')));
        }
    }

    public string Answer(string latlng)
    {
        var p = latlng.Split(',');
        if (p.Length != 2 || !double.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
            || !double.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng))
            return "<GeocodeResponse><status>INVALID_REQUEST</status></GeocodeResponse>";
        // Answers only the one table row with the smallest squared degree difference, as a single
        // postal_code result, where Google's service usually returns several results of various
        // types.
        var near = places.MinBy(x => (x.lat - lat) * (x.lat - lat) + (x.lng - lng) * (x.lng - lng));
        return "<GeocodeResponse><status>OK</status><result><type>postal_code</type>"
            + "<formatted_address>" + SecurityElement.Escape(near.address) + "</formatted_address>"
            + "<address_component><long_name>" + near.pin + "</long_name><short_name>" + near.pin + "</short_name>"
            + "<type>postal_code</type></address_component></result></GeocodeResponse>";
    }
}

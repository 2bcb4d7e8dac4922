// Stand-in for the community JSONObject script: read-only JSON parsed with System.Text.Json. A missing
// key gives null; text that is not JSON gives an empty (null) value.
using System.Text.Json;

public class JSONObject
{
    readonly JsonElement value;

    public JSONObject(string json)
    {
        try { using (var doc = JsonDocument.Parse(json ?? "")) value = doc.RootElement.Clone(); }
        catch (JsonException) { }
    }
    JSONObject(JsonElement value) { this.value = value; }

    public JSONObject this[string key] =>
        value.ValueKind == JsonValueKind.Object && value.TryGetProperty(key, out var v) ? new JSONObject(v) : null;

    /// <summary>The text of a string value, else null.</summary>
    public string str => value.ValueKind == JsonValueKind.String ? value.GetString() : null;

    /// <summary>A number as a whole number (its fraction dropped), else 0.</summary>
    public long i => value.ValueKind != JsonValueKind.Number ? 0 : value.TryGetInt64(out var n) ? n : (long)value.GetDouble();

    /// <summary>The value as compact JSON text ("null" when empty).</summary>
    public override string ToString() => value.ValueKind == JsonValueKind.Undefined ? "null" : JsonSerializer.Serialize(value);
}

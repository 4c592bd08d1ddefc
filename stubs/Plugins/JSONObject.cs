// Stand-in for the JSONObject plug-in: the members Database.cs calls, handing on to System.Text.Json.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type;
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public string str;
    public float n;
    public bool b;

    public JSONObject(Type t) { type = t; }

    /// <summary>
    /// maxDepth, storeExcessLevels and strict are ignored here, unlike the plug-in, which uses them
    /// to limit and check parsing.
    /// </summary>
    public JSONObject(string json, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
        : this(Type.NULL)
    {
        try
        {
            using (var doc = JsonDocument.Parse(json)) Read(doc.RootElement);
        }
        catch (JsonException) { }
    }

    JSONObject(JsonElement e) : this(Type.NULL) { Read(e); }

    void Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                type = Type.OBJECT;
                foreach (var p in e.EnumerateObject()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
                break;
            case JsonValueKind.Array:
                type = Type.ARRAY;
                foreach (var item in e.EnumerateArray()) list.Add(new JSONObject(item));
                break;
            case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
            case JsonValueKind.Number: type = Type.NUMBER; n = e.GetSingle(); break;
            case JsonValueKind.True: case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
        }
    }

    public JSONObject this[string name]
    {
        get { int i = keys.IndexOf(name); return i < 0 ? null : list[i]; }
    }

    public void AddField(string name, string value) { AddField(name, new JSONObject(Type.STRING) { str = value }); }
    public void AddField(string name, int value) { AddField(name, new JSONObject(Type.NUMBER) { n = value }); }
    /// <summary>
    /// The object's type is left as it was, unlike the plug-in, which turns the object into an
    /// OBJECT when a field is added.
    /// </summary>
    public void AddField(string name, JSONObject value) { keys.Add(name); list.Add(value); }

    public void SetField(string name, int value)
    {
        int i = keys.IndexOf(name);
        if (i < 0) AddField(name, value); else list[i] = new JSONObject(Type.NUMBER) { n = value };
    }

    public string Print()
    {
        var stream = new MemoryStream();
        using (var writer = new Utf8JsonWriter(stream)) Write(writer);
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    void Write(Utf8JsonWriter w)
    {
        switch (type)
        {
            case Type.OBJECT:
                w.WriteStartObject();
                for (int i = 0; i < list.Count; i++) { w.WritePropertyName(keys[i]); list[i].Write(w); }
                w.WriteEndObject();
                break;
            case Type.ARRAY:
                w.WriteStartArray();
                foreach (var item in list) item.Write(w);
                w.WriteEndArray();
                break;
            case Type.STRING: w.WriteStringValue(str); break;
            case Type.NUMBER: w.WriteNumberValue(n); break;
            case Type.BOOL: w.WriteBooleanValue(b); break;
            default: w.WriteNullValue(); break;
        }
    }
}

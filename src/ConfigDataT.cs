using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// Config rows of type T by id, read on first use from data/T.json (an object keyed by id).
/// </summary>
public class ConfigDataT<T>
{
    static Dictionary<int, T> _dataMap;

    public static Dictionary<int, T> dataMap
    {
        get
        {
            if (_dataMap == null)
            {
                string path = Path.Combine(System.AppContext.BaseDirectory, "data", typeof(T).Name + ".json");
                JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
                _dataMap = JsonSerializer.Deserialize<Dictionary<int, T>>(File.ReadAllText(path), options);
            }
            return _dataMap;
        }
    }
}

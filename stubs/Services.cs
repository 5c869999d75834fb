// Stand-ins for the Firebase Realtime Database, one JSON tree shared in this process, and for Unity
// Remote Config, whose values a test or the example sets.
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
public class FirebaseDatabase
{
    public static FirebaseDatabase DefaultInstance { get; } = new();
    public DatabaseReference GetReference(string path) => new DatabaseReference { keys = path.Split('/') };
}

public class DatabaseReference
{
    static readonly JObject root = new();
    internal string[] keys;
    public DatabaseReference Child(string pathString) => new DatabaseReference { keys = keys.Concat(pathString.Split('/')).ToArray() };
    /// <summary>
    /// Returns an already finished task, so code awaiting it goes on at once; Firebase finishes it
    /// only after the server answers.
    /// </summary>
    public Task<DataSnapshot> GetValueAsync() => Task.FromResult(new DataSnapshot { value = keys.Aggregate((JToken)root, (node, key) => (node as JObject)?[key]) });

    public Task SetRawJsonValueAsync(string jsonValue)
    {
        JObject parent = keys.SkipLast(1).Aggregate(root, (node, key) => node[key] as JObject ?? (JObject)(node[key] = new JObject()));
        parent[keys.Last()] = JToken.Parse(jsonValue);
        return Task.CompletedTask;
    }
}

public class DataSnapshot
{
    internal JToken value;
    public bool Exists => value != null && value.Type != JTokenType.Null;
    public string GetRawJsonValue() => value?.ToString(Newtonsoft.Json.Formatting.None);
}
}

namespace Unity.RemoteConfig
{
public static class ConfigManager { public static RuntimeConfig appConfig = new(); }

public class RuntimeConfig
{
    public JObject config = new();
    public bool GetBool(string key, bool defaultValue = false) => config[key]?.Value<bool>() ?? defaultValue;
}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the game's singletons are process-wide, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the game's scenes with the start's own scene code, on a save file of its own.</summary>
public abstract class SceneTest : IDisposable
{
    private readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".json");

    protected void Load(SDKType sdk = SDKType.AD, string channel = GameScene.DefaultChannel, bool init = false)
    {
        AppStore.Billing.Paid = false;
        GameScene.Load(sdk, channel, init, prefsFile);
    }

    protected static T Get<T>(string objectName) => GameScene.Get<T>(objectName);

    /// <summary>The object at "Root/child/..." among the loaded objects, inactive ones too.</summary>
    protected static GameObject Find(string path)
    {
        string[] parts = path.Split('/', 2);
        Transform root = EngineHost.Objects.First(o => o.name == parts[0] && o.transform.parent is null).transform;
        return (parts.Length == 1 ? root : root.Find(parts[1])).gameObject;
    }

    protected static string TextOf(string path) => Find(path).GetComponent<Text>().text;
    protected static bool Shown(string path) => Find(path).activeInHierarchy;
    protected static PlayerData Data => PlayerInfo.Instance.myData;
    protected static List<string> Events => EngineHost.Events;

    public void Dispose() => File.Delete(prefsFile);
}

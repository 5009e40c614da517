using System;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so tests run one at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineLoop.Reset();
    }

    protected static T Make<T>(string name, params Type[] others) where T : Component => new GameObject(name, others).AddComponent<T>();

    // InfoManager with its LocalizationManager on the same object, as the main menu scene holds them.
    protected static InfoManager Info(GameLanguage defaultLanguage)
    {
        var info = Make<InfoManager>("InfoManager");
        info.LManager = info.gameObject.AddComponent<LocalizationManager>();
        info.LManager.DefaultLanguage = defaultLanguage;
        return info;
    }
}

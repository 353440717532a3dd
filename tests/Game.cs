using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state and the scripts' singletons are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game {
    /// <summary>The way a transform with no rotation faces.</summary>
    public static readonly Vector3 forward = new Vector3(0f, 0f, 1f);

    /// <summary>Loads the scene at once, as a game started there, and runs its first frame.</summary>
    public static void Open(int scene) {
        Assets.Install();
        Engine.axes.Clear();
        Engine.buttons.Clear();
        Time.timeScale = 1f;
        SceneManager.LoadScene(scene);
        Engine.Step(Assets.Frame);
        Engine.Step(Assets.Frame);
    }

    /// <summary>The circle points from `from` to `to`.</summary>
    public static void Points(Transform circle, Vector3 from, Vector3 to) {
        Vector3 way = to - from;
        way.y = 0f;
        Assert.Equal(way.normalized, circle.rotation * forward);
    }
}

// Stand-in for the vendor SDKs src calls (Amplitude, IronSource, Fabric Crashlytics), whose calls are logged, and for the libraries src only imports.
using UnityEngine;

public class Amplitude
{
    private static readonly Amplitude _instance = new Amplitude();

    public static Amplitude Instance
    {
        get { return _instance; }
    }

    public bool logging { get; set; }

    /// <summary>
    /// The key is ignored here; only the call is logged.
    /// </summary>
    public void init(string apiKey)
    {
        Debug.Log("Amplitude.init");
    }
}

public class IronSource
{
    private static readonly IronSourceAgent _agent = new IronSourceAgent();

    public static IronSourceAgent Agent
    {
        get { return _agent; }
    }
}

public class IronSourceAgent
{
    public void validateIntegration()
    {
        Debug.Log("IronSource.validateIntegration");
    }
}

public class IronSourceError
{
}

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        /// <summary>
        /// Only logs here; the real call crashes the app.
        /// </summary>
        public static void Crash()
        {
            Debug.Log("Crashlytics.Crash");
        }

        public static void ThrowNonFatal()
        {
            Debug.Log("Crashlytics.ThrowNonFatal");
        }
    }
}

namespace SubjectNerd.Utilities
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class ReorderableAttribute : PropertyAttribute
    {
    }
}

namespace DG.Tweening
{
    public static class DOTween
    {
    }
}

// No Player here: src's Player is the game's own class.
namespace Rewired
{
    public static class ReInput
    {
    }
}

namespace MyBox
{
    public static class ImportOnly
    {
    }
}

namespace BrainCloudUnity
{
    public static class ImportOnly
    {
    }
}

namespace MiniJSON
{
    public static class Json
    {
    }
}

namespace Boomlagoon.JSON
{
    public class JSONObject
    {
    }
}

namespace NordaNix
{
    public static class ImportOnly
    {
    }
}

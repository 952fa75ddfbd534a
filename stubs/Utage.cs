// Stand-in for the Utage scenario engine (namespace Utage), written from the game's calls; not the
// maker's code. It plays no scenario: it prints and keeps the label it jumps to and the parameters
// it is given, and shows them on the printed screen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Utage
{
    public class AdvEngine : MonoBehaviour
    {
        string scenario;

        public AdvParam Param { get; } = new AdvParam();

        public void JumpScenario(string label)
        {
            scenario = label;
            Debug.Log("Utage: jump to " + label);
        }

        internal override string Shows() => $"scenario {scenario} {Param}";
    }

    /// <summary>
    /// The scenario parameters by name.
    /// </summary>
    public class AdvParam
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetParameter<T>(string key, T value)
        {
            values[key] = value;
            Debug.Log($"Utage: {key} = {value}");
        }

        public override string ToString() => string.Join(" ", values.Select(v => v.Key + " " + v.Value));
    }

    public class CustomProjectSetting : ScriptableObject
    {
    }
}

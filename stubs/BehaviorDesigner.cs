// Stand-in for Behavior Designer's behaviour tree: no tree runs; its variables are kept by name and
// printed as they are given.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public void SetVariableValue(string name, object value)
        {
            variables[name] = value;
            string shown = value is IEnumerable items && !(value is string) ? string.Join(", ", items.Cast<object>()) : value + "";
            Debug.Log("[tree] " + gameObject.name + " " + name + ": " + shown);
        }

        public object GetVariable(string name) { return variables.TryGetValue(name, out object value) ? value : null; }
    }
}

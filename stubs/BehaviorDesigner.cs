// Stand-in for Behavior Designer's behaviour tree: no tree runs; its variables are kept by name.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public void SetVariableValue(string name, object value) { variables[name] = value; }

        public object GetVariable(string name) { return variables.TryGetValue(name, out object value) ? value : null; }
    }
}

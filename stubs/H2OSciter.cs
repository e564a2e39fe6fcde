// Stand-in for the Sciter engine's binding (H2OSciter): the renderer is not rebuilt, there is no UI thread.
using System;

namespace H2OSciter
{
    public class SciterValue
    {
        private readonly string _text;
        private readonly Action<SciterValue> _callback;

        public SciterValue(string text)
        {
            _text = text;
        }

        public SciterValue(Action<SciterValue> callback)
        {
            _callback = callback;
        }

        public void Call(SciterValue argument)
        {
            _callback(argument);
        }

        public override string ToString()
        {
            return _text;
        }
    }

    public static class CustomSciterHost
    {
        public static void InvokePost(Action action)
        {
            action();
        }
    }
}

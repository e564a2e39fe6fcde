// Stand-in for the setup framework (GenericSetup) that loads the page handlers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using H2OSciter;
using Newtonsoft.Json;

namespace GenericSetup.DOM
{
    public interface IDOMBase
    {
    }

    public class DOMBase : IDOMBase
    {
        public string Html { get; set; }
        public string Value { get; set; }
        public string Class { get; set; }
    }

    public class DOMCheckBox : DOMBase
    {
        public bool Checked { get; set; }
    }
}

namespace GenericSetup.EventHandlers
{
    public interface IViewState
    {
    }

    public class SenderArgs
    {
        public string Action { get; set; }
    }

    public static class ActionConstant
    {
        public const string LOAD = "LOAD";
        public const string GO_BACK = "GO_BACK";
        public const string GO_NEXT = "GO_NEXT";
        public const string CLOSE_REQUEST = "CLOSE_REQUEST";
        public const string CLOSE_CANCELED = "CLOSE_CANCELED";
        public const string CLOSE = "CLOSE";
    }

    public class EventResult
    {
        public bool Succeed { get; set; }
        public IViewState ViewState { get; set; }
    }

    public static class CarrierService
    {
        public static string RuntimeInstallCommandLine { get; set; }
    }

    public static class BundleResourceManager
    {
        private static Dictionary<string, string> _texts;

        public static string ReplaceElementText(string text)
        {
            _texts ??= JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "strings.json")));
            return Regex.Replace(text, @"\{\{(\w+)\}\}", m => _texts.TryGetValue(m.Groups[1].Value, out var found) ? found : m.Value);
        }
    }

    public abstract class BaseEventHandler
    {
        public abstract bool Run(SenderArgs senderArgs, string viewState, SciterValue asyncSenderCallback);

        public abstract bool OnGoBack(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback);

        public abstract bool OnGoNext(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback);

        public virtual bool OnLoad(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            return true;
        }

        public virtual bool BeforeGoingNextPage(IViewState vs)
        {
            return true;
        }

        public bool GoBack(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            return Answer(vs, asyncSenderCallback);
        }

        public bool GoNext(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            return Answer(vs, asyncSenderCallback);
        }

        public bool OnCloseRequest(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            return Answer(vs, asyncSenderCallback);
        }

        public bool OnCloseCanceled(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            return Answer(vs, asyncSenderCallback);
        }

        public bool OnClose(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            return Answer(vs, asyncSenderCallback);
        }

        private bool Answer(IViewState vs, SciterValue asyncSenderCallback)
        {
            CustomSciterHost.InvokePost(() => asyncSenderCallback.Call(new SciterValue(JsonConvert.SerializeObject(new EventResult { Succeed = true, ViewState = vs }))));
            return true;
        }
    }
}

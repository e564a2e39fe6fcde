/*
 * Handles the events of one settings page in a setup wizard. Run turns the page's JSON view state
 * into a ViewState and calls the handler that the table built in Initialize maps to the sender's
 * action. OnLoad keeps the first view state it gets and passes each control's Html, Value and
 * Class through BundleResourceManager.ReplaceElementText. It then posts the serialized result to
 * the UI callback. Going back or next replaces the stored state with the incoming one. Going next
 * also turns seven checkbox states into a quoted -Dfilelinks option on the install command line.
 */
using System;
using System.Collections.Generic;
using GenericSetup.DOM;
using GenericSetup.EventHandlers;
using H2OSciter;
using Newtonsoft.Json;

namespace JDownloader.EventHandlers
{
    public class Setting1EventHandler : BaseEventHandler
    {
        public class ViewState : IViewState
        {
            public Dictionary<string, IDOMBase> Controls { get; set; }

            public ViewState()
            {
                Controls = new Dictionary<string, IDOMBase>();
            }
        }

        private ViewState _viewState = null;
        /// <summary>
        /// Run indexes this table directly, so an action name that is not listed throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, Func<SenderArgs, IViewState, SciterValue, bool>> _actions;

        public Setting1EventHandler()
        {
            Initialize();
        }

        public void Initialize()
        {
            _actions = new Dictionary<string, Func<SenderArgs, IViewState, SciterValue, bool>>()
            {
                { ActionConstant.LOAD, OnLoad },
                { ActionConstant.GO_BACK, OnGoBack },
                { ActionConstant.GO_NEXT, OnGoNext },
                { ActionConstant.CLOSE_REQUEST, OnCloseRequest },
                { ActionConstant.CLOSE_CANCELED, OnCloseCanceled },
                { ActionConstant.CLOSE, OnClose },
            };
        }

        public override bool Run(SenderArgs senderArgs, string viewState, SciterValue asyncSenderCallback)
        {
            ViewState vs = null;
            if (!string.IsNullOrEmpty(viewState))
            {
                // TypeNameHandling.All lets type names in the JSON choose the concrete control
                // types behind IDOMBase, which the later casts to DOMBase and DOMCheckBox depend
                // on.
                var jsonSettings = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                };
                vs = JsonConvert.DeserializeObject<ViewState>(viewState, jsonSettings);
            }
            return _actions[senderArgs.Action].Invoke(senderArgs, vs, asyncSenderCallback);
        }

        public override bool OnLoad(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            var viewState = (ViewState)vs;
            // Only the first load sets the stored state, falling back to an empty ViewState when
            // none arrives; later loads ignore the incoming state.
            if (_viewState == null)
            {
                _viewState = new ViewState();
                if (viewState != null)
                {
                    _viewState = viewState;
                }
            }

            foreach (var item in _viewState.Controls)
            {
                var control = (DOMBase)item.Value;
                control.Html = string.IsNullOrEmpty(control.Html) ? "" : BundleResourceManager.ReplaceElementText(control.Html);
                control.Value = string.IsNullOrEmpty(control.Value) ? "" : BundleResourceManager.ReplaceElementText(control.Value);
                control.Class = string.IsNullOrEmpty(control.Class) ? "" : BundleResourceManager.ReplaceElementText(control.Class);
            }

            // The callback receives the EventResult as JSON with Succeed true and the stored
            // state, from the delegate handed to CustomSciterHost.InvokePost.
            CustomSciterHost.InvokePost(() =>
            {
                var eventResult = new EventResult()
                {
                    Succeed = true,
                    ViewState = _viewState,
                };

                asyncSenderCallback.Call(new SciterValue(JsonConvert.SerializeObject(eventResult)));
            });
            return base.OnLoad(senderArgs, vs, asyncSenderCallback);
        }

        public override bool OnGoBack(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            // No null check: an empty view state string makes this null, so the next OnLoad starts
            // from a fresh state.
            _viewState = (ViewState)vs;
            return GoBack(senderArgs, vs, asyncSenderCallback);
        }

        public override bool OnGoNext(SenderArgs senderArgs, IViewState vs, SciterValue asyncSenderCallback)
        {
            _viewState = (ViewState)vs;
            BeforeGoingNextPage(vs);
            return GoNext(senderArgs, vs, asyncSenderCallback);
        }

        public override bool BeforeGoingNextPage(IViewState vs)
        {
            var viewState = (ViewState)vs;
            // Each of the seven keys must exist and hold a DOMCheckBox, or the lookup or cast
            // throws. For example, with CheckBox1 and CheckBox7 checked, the result is
            // "-Dfilelinks=dlc,nzb" in quotes.
            var initial = "\"-Dfilelinks=";
            var val = initial;
            val += ((DOMCheckBox)viewState.Controls["CheckBox1"]).Checked ? "dlc," : "";
            val += ((DOMCheckBox)viewState.Controls["CheckBox2"]).Checked ? "jdc," : "";
            val += ((DOMCheckBox)viewState.Controls["CheckBox3"]).Checked ? "ccf," : "";
            val += ((DOMCheckBox)viewState.Controls["CheckBox4"]).Checked ? "rsdf," : "";
            val += ((DOMCheckBox)viewState.Controls["CheckBox5"]).Checked ? "metalink," : "";
            val += ((DOMCheckBox)viewState.Controls["CheckBox6"]).Checked ? "meta4," : "";
            val += ((DOMCheckBox)viewState.Controls["CheckBox7"]).Checked ? "nzb," : "";

            // If nothing was appended, the option is dropped entirely. Otherwise the trailing
            // comma is removed and the closing quote added.
            val = val == initial ? "" : val.TrimEnd(',') + "\"";
            // Overwrites any earlier value, and clears it when no box is checked.
            CarrierService.RuntimeInstallCommandLine = val;
            return base.BeforeGoingNextPage(vs);
        }
    }
}

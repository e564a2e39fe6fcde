/*
 * Drives the handler through Run with JSON view states and checks the JSON it answers through the
 * callback: token filling on LOAD, state kept across GO_BACK, the command line set by GO_NEXT and
 * the close answers.
 */
using GenericSetup.EventHandlers;
using H2OSciter;
using JDownloader.EventHandlers;
using Xunit;

namespace Tests
{
    public class Setting1EventHandlerTests
    {
        private readonly Setting1EventHandler _handler = new Setting1EventHandler();

        /// <summary>
        /// The answer is read as soon as Run returns, so it stays null unless the callback runs
        /// before Run returns.
        /// </summary>
        private string Run(string action, string viewState)
        {
            string answer = null;
            _handler.Run(new SenderArgs { Action = action }, viewState, new SciterValue(value => answer = value.ToString()));
            return answer;
        }

        /// <summary>
        /// The character at index i checks CheckBox(i + 1), so "1010001" checks boxes 1, 3 and 7;
        /// flags needs at least seven characters.
        /// </summary>
        private static string Boxes(string flags)
        {
            var controls = new string[7];
            for (var i = 0; i < 7; i++)
            {
                controls[i] = $"\"CheckBox{i + 1}\":{{\"$type\":\"GenericSetup.DOM.DOMCheckBox, Setup\",\"Checked\":{(flags[i] == '1' ? "true" : "false")}}}";
            }
            return "{\"Controls\":{" + string.Join(",", controls) + "}}";
        }

        [Fact]
        public void LoadReplacesTokensAndLaterLoadAnswersStateKeptByGoBack()
        {
            var answer = Run("LOAD", "{\"Controls\":{\"Title\":{\"$type\":\"GenericSetup.DOM.DOMBase, Setup\",\"Html\":\"{{Setting1_CheckBox1}} {{Unknown}}\"}}}");
            Assert.Contains("\"Html\":\"DLC containers (*.dlc) {{Unknown}}\"", answer);
            Assert.StartsWith("{\"Succeed\":true", Run("GO_BACK", Boxes("1000000")));
            // With a null view state, the answer still has CheckBox1 checked, as it was sent with
            // GO_BACK.
            Assert.Contains("\"Controls\":{\"CheckBox1\":{\"Checked\":true", Run("LOAD", null));
        }

        [Fact]
        public void GoNextSetsCommandLineFromCheckedBoxes()
        {
            Assert.StartsWith("{\"Succeed\":true", Run("GO_NEXT", Boxes("1010001")));
            Assert.Equal("\"-Dfilelinks=dlc,ccf,nzb\"", CarrierService.RuntimeInstallCommandLine);
            Run("GO_NEXT", Boxes("0000000"));
            // No checked box gives an empty command line rather than null.
            Assert.Equal("", CarrierService.RuntimeInstallCommandLine);
        }

        [Theory]
        [InlineData("CLOSE_REQUEST")]
        [InlineData("CLOSE_CANCELED")]
        [InlineData("CLOSE")]
        public void CloseActionsAnswer(string action)
        {
            Assert.Equal("{\"Succeed\":true,\"ViewState\":null}", Run(action, null));
        }
    }
}

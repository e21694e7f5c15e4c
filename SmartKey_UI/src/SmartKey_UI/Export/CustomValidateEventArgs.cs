using System;
using System.Collections.Generic;

namespace SmartKey_UI.Export
{
    /// <summary>
    /// Result of one validation pass of an export control: every message found, none when the
    /// input is valid.
    /// </summary>
    public class CustomValidateEventArgs : EventArgs
    {
        public CustomValidateEventArgs(List<string> messages)
        {
            this.Messages = messages;
        }

        public List<string> Messages { get; private set; }
    }
}

/*
 * Declares a delegate type for callbacks that receive one message string.
 */
using System.Resources;
using System.IO.Pipes;

namespace Server
{
    public delegate void PipeManagerAction(string gotMessage);
}

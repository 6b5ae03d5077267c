// Stand-in for the Facebook SDK's result types, as src/Facebook/Unity/GraphResult.cs builds on them.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult
    {
        IList<object> ResultList { get; }
        UnityEngine.Texture2D Texture { get; }
    }

    public abstract class ResultBase : IResult
    {
        protected ResultBase(string result, string error, bool cancelled)
        {
            RawResult = result;
            Error = error;
            Cancelled = cancelled;
        }

        public string Error { get; protected set; }
        public IDictionary<string, object> ResultDictionary { get; protected set; }
        public string RawResult { get; protected set; }
        public bool Cancelled { get; protected set; }
    }
}

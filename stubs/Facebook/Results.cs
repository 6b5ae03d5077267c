// Stand-in for the Facebook SDK's result types, as src/Facebook/Unity/GraphResult.cs builds on them.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult { }

    public interface IGraphResult : IResult { }

    /// Keeps the raw text; the error and cancelled flag are not read by anything here.
    public abstract class ResultBase : IResult
    {
        protected ResultBase(string result, string error, bool cancelled) { RawResult = result; }

        public IDictionary<string, object> ResultDictionary { get; protected set; }
        public string RawResult { get; }
    }
}

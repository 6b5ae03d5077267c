using System.Collections.Generic;
using Facebook.Unity;

namespace Facebook.Unity
{
    internal class GraphResult : ResultBase, IResult, IGraphResult
    {
        /// <summary>
        /// Texture is read only when the request reports no error; otherwise it stays null.
        /// </summary>
        internal GraphResult(UnityEngine.WWW result) : base(result.text, result.error, false)
        {
            this.Init(this.RawResult);
            if (result.error == null)
            {
                this.Texture = result.texture;
            }
        }

        public IList<object> ResultList { get; private set; }

        public UnityEngine.Texture2D Texture { get; private set; }

        /// <summary>
        /// A JSON object fills ResultDictionary and a JSON array fills ResultList. Empty text or
        /// any other shape leaves both unset.
        /// </summary>
        private void Init(string rawResult)
        {
            if (string.IsNullOrEmpty(rawResult))
            {
                return;
            }

            object obj = MiniJSON.Json.Deserialize(this.RawResult);
            IDictionary<string, object> dictResult = obj as IDictionary<string, object>;
            if (dictResult != null)
            {
                this.ResultDictionary = dictResult;
                return;
            }

            IList<object> listResult = obj as IList<object>;
            if (listResult != null)
            {
                this.ResultList = listResult;
                return;
            }
        }
    }
}

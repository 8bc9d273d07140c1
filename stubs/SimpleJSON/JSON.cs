// Stand-in for the SimpleJSON library: plain, called members only, handing on to System.Text.Json.
using System.Globalization;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    /// <summary>
    /// Parses JSON text into a <see cref="JSONNode"/>.
    /// </summary>
    public static class JSON
    {
        /// <summary>
        /// Parses the text; empty text gives an empty node.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode(string.IsNullOrWhiteSpace(aJSON) ? null : JsonNode.Parse(aJSON));
        }
    }

    /// <summary>
    /// A JSON value. A missing key gives an empty node whose values read as empty or zero, as in SimpleJSON.
    /// </summary>
    public class JSONNode
    {
        private readonly JsonNode node;

        internal JSONNode(JsonNode node)
        {
            this.node = node;
        }

        /// <summary>
        /// The member under the key, or an empty node when this is no object or has no such key.
        /// </summary>
        public JSONNode this[string aKey]
        {
            get
            {
                return new JSONNode(node is JsonObject obj && obj.TryGetPropertyValue(aKey, out JsonNode child) ? child : null);
            }
        }

        /// <summary>
        /// The value as text: a string without quotes, other values as JSON, empty when missing.
        /// </summary>
        public string Value
        {
            get
            {
                if (node == null)
                {
                    return string.Empty;
                }
                return node is JsonValue value && value.TryGetValue(out string text) ? text : node.ToJsonString();
            }
        }

        /// <summary>
        /// The value as a number (a number or a numeric string), 0 when it is none.
        /// </summary>
        public float AsFloat
        {
            get
            {
                float result;
                return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0f;
            }
        }
    }
}

/*
 * Holds one string key and a string value, and writes them as a length-prefixed text record. Value
 * is virtual, so subclasses can compute it, while the protected empty constructor lets them set
 * Key themselves.
 */
using System.Text;

namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// <para>一个用于储存数据的键值对。</para>
    /// </summary>
    internal class ProfileItem
    {
        /// <summary>
        /// 键。
        /// </summary>
        public string Key;

        /// <summary>
        /// 初始化空实例。
        /// </summary>
        protected ProfileItem()
        { }

        /// <summary>
        /// 初始化键值对。
        /// </summary>
        /// <param name="key">键。</param>
        /// <param name="value">值。</param>
        public ProfileItem(string key, string value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// 值。
        /// </summary>
        public virtual string Value { get; set; }

        public override string ToString()
        {
            var key = Key;
            var value = Value;
            // Each part is prefixed by its UTF-8 byte count, not its character count, plus a
            // comma, with no separator before the value's count; for example, key "ab" and value
            // "xyz" give "2,ab3,xyz".
            return Encoding.UTF8.GetBytes(key).LongLength + "," + key + Encoding.UTF8.GetBytes(value).LongLength + "," + value;
        }
    }
}

// Stand-in for NCover's pair type.
namespace NCover.Framework.Reports
{
    /// <summary>
    /// Two values.
    /// </summary>
    public class Pair<T1, T2>
    {
        public Pair(T1 value1, T2 value2)
        {
            Value1 = value1;
            Value2 = value2;
        }

        public T1 Value1 { get; }

        public T2 Value2 { get; }
    }
}

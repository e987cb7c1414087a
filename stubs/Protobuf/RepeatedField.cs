// Stand-in for the ILRuntime-trimmed Google.Protobuf runtime (Google.Protobuf.Collections.RepeatedField): a list that reads, writes and sizes itself through a FieldCodec.
using System.Collections;
using System.Collections.Generic;

namespace Google.Protobuf.Collections
{
    /// <summary>
    /// Keeps the items of a repeated protobuf field in a list, and uses the given codec to read
    /// them in packed or tagged form, size them and write them.
    /// </summary>
    public sealed class RepeatedField<T> : IEnumerable<T>
    {
        readonly List<T> m_ltItem = new List<T>();

        public int Count { get { return m_ltItem.Count; } }

        public T this[int nIndex] { get { return m_ltItem[nIndex]; } }

        /// <summary>
        /// This stub accepts a null item, but Google.Protobuf's RepeatedField.Add throws
        /// ArgumentNullException for one.
        /// </summary>
        public void Add(T item)
        {
            m_ltItem.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_ltItem.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void AddEntriesFrom(CodedInputStream input, FieldCodec<T> codec)
        {
            if (codec.m_bPackable && (input.LastTag & 7) == 2)
            {
                CodedInputStream aPacked = input.ReadLengthDelimited();
                while (!aPacked.IsAtEnd)
                    m_ltItem.Add(codec.m_fnRead(aPacked));
                return;
            }
            m_ltItem.Add(codec.m_fnRead(input));
        }

        int DataSize(FieldCodec<T> codec)
        {
            int nSize = 0;
            foreach (T item in m_ltItem)
                nSize += codec.m_fnSize(item);
            return nSize;
        }

        public int CalculateSize(FieldCodec<T> codec)
        {
            if (m_ltItem.Count == 0)
                return 0;
            int nTagSize = CodedOutputStream.ComputeTagSize(codec.m_nTag);
            int nDataSize = DataSize(codec);
            if (codec.IsPacked)
                return nTagSize + CodedOutputStream.ComputeLengthSize(nDataSize) + nDataSize;
            return nTagSize * m_ltItem.Count + nDataSize;
        }

        public void WriteTo(CodedOutputStream output, FieldCodec<T> codec)
        {
            if (m_ltItem.Count == 0)
                return;
            if (codec.IsPacked)
            {
                output.WriteTag(codec.m_nTag);
                output.WriteLength(DataSize(codec));
                foreach (T item in m_ltItem)
                    codec.m_fnWrite(output, item);
                return;
            }
            foreach (T item in m_ltItem)
            {
                output.WriteTag(codec.m_nTag);
                codec.m_fnWrite(output, item);
            }
        }
    }
}

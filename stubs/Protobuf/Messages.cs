// Stand-in for the ILRuntime-trimmed Google.Protobuf runtime (IMessage, MessageParser, FieldCodec): messages without descriptors, as the generated hot-fix protocol files use them.
using System;
using System.IO;

namespace Google.Protobuf
{
    public interface IMessage
    {
        void MergeFrom(CodedInputStream input);
        void WriteTo(CodedOutputStream output);
        int CalculateSize();
    }

    public static class MessageExtensions
    {
        public static void WriteTo(this IMessage aMessage, Stream aOutput)
        {
            CodedOutputStream aStream = new CodedOutputStream(aOutput);
            aMessage.WriteTo(aStream);
            aStream.Flush();
        }
    }

    public sealed class MessageParser<T> where T : IMessage
    {
        readonly Func<T> m_fnFactory;

        public MessageParser(Func<T> fnFactory)
        {
            m_fnFactory = fnFactory;
        }

        /// <summary>
        /// Internal in this stub, while Google.Protobuf's
        /// MessageParser&lt;T&gt;.ParseFrom(CodedInputStream) is public, so other assemblies can
        /// parse only from a byte array.
        /// </summary>
        internal T ParseFrom(CodedInputStream input)
        {
            T aMessage = m_fnFactory();
            aMessage.MergeFrom(input);
            return aMessage;
        }

        /// <summary>
        /// Google.Protobuf throws ArgumentNullException for a null array here; this stub makes no
        /// null check of its own.
        /// </summary>
        public T ParseFrom(byte[] aData)
        {
            return ParseFrom(new CodedInputStream(aData));
        }
    }

    public static class ProtoPreconditions
    {
        public static T CheckNotNull<T>(T value, string strName) where T : class
        {
            if (value == null)
                throw new ArgumentNullException(strName);
            return value;
        }
    }

    public static class FieldCodec
    {
        public static FieldCodec<int> ForInt32(uint nTag)
        {
            return new FieldCodec<int>(nTag, true, input => input.ReadInt32(), (output, n) => output.WriteInt32(n), CodedOutputStream.ComputeInt32Size);
        }

        public static FieldCodec<T> ForMessage<T>(uint nTag, MessageParser<T> aParser) where T : IMessage
        {
            return new FieldCodec<T>(nTag, false, input => aParser.ParseFrom(input.ReadLengthDelimited()), (output, a) => output.WriteMessage(a), a => CodedOutputStream.ComputeMessageSize(a));
        }
    }

    // How one element of a repeated field is read, written and sized; scalars go packed when the tag says length-delimited.
    public sealed class FieldCodec<T>
    {
        internal readonly uint m_nTag;
        internal readonly bool m_bPackable;
        internal readonly Func<CodedInputStream, T> m_fnRead;
        internal readonly Action<CodedOutputStream, T> m_fnWrite;
        internal readonly Func<T, int> m_fnSize;

        internal FieldCodec(uint nTag, bool bPackable, Func<CodedInputStream, T> fnRead, Action<CodedOutputStream, T> fnWrite, Func<T, int> fnSize)
        {
            m_nTag = nTag;
            m_bPackable = bPackable;
            m_fnRead = fnRead;
            m_fnWrite = fnWrite;
            m_fnSize = fnSize;
        }

        internal bool IsPacked { get { return m_bPackable && (m_nTag & 7) == 2; } }
    }
}

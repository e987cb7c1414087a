// Stand-in for the ILRuntime-trimmed Google.Protobuf runtime (CodedInputStream, CodedOutputStream): the proto3 wire format the generated messages read and write, handed on to the Google.Protobuf package.
extern alias gpb;
using System.IO;

namespace Google.Protobuf
{
    public sealed class CodedInputStream
    {
        readonly gpb::Google.Protobuf.CodedInputStream m_aInput;
        uint m_nLastTag;

        /// <summary>
        /// The byte-array constructor is internal in this stub, while Google.Protobuf's is public.
        /// </summary>
        internal CodedInputStream(byte[] aBytes)
        {
            m_aInput = new gpb::Google.Protobuf.CodedInputStream(aBytes);
        }

        internal uint LastTag { get { return m_nLastTag; } }
        internal bool IsAtEnd { get { return m_aInput.IsAtEnd; } }

        public uint ReadTag() { return m_nLastTag = m_aInput.ReadTag(); }
        public void SkipLastField() { m_aInput.SkipLastField(); }
        public int ReadInt32() { return m_aInput.ReadInt32(); }
        public long ReadInt64() { return m_aInput.ReadInt64(); }
        public bool ReadBool() { return m_aInput.ReadBool(); }
        public float ReadFloat() { return m_aInput.ReadFloat(); }
        public string ReadString() { return m_aInput.ReadString(); }
        public int ReadEnum() { return m_aInput.ReadEnum(); }

        // a nested message or a packed run: its length-delimited bytes as a stream of their own
        internal CodedInputStream ReadLengthDelimited()
        {
            return new CodedInputStream(m_aInput.ReadBytes().ToByteArray());
        }

        /// <summary>
        /// Each nested message is read from a new stream over its own bytes, so this stub tracks no
        /// nesting depth and never throws for deeply nested input. Google.Protobuf's ReadMessage,
        /// by contrast, enforces a recursion limit.
        /// </summary>
        public void ReadMessage(IMessage aMessage)
        {
            aMessage.MergeFrom(ReadLengthDelimited());
        }
    }

    public sealed class CodedOutputStream
    {
        readonly gpb::Google.Protobuf.CodedOutputStream m_aOutput;

        internal CodedOutputStream(Stream aStream)
        {
            m_aOutput = new gpb::Google.Protobuf.CodedOutputStream(aStream);
        }

        internal void Flush() { m_aOutput.Flush(); }

        public void WriteRawTag(byte b1) { m_aOutput.WriteRawTag(b1); }
        public void WriteRawTag(byte b1, byte b2) { m_aOutput.WriteRawTag(b1, b2); }
        internal void WriteTag(uint nTag) { m_aOutput.WriteTag(nTag); }
        internal void WriteLength(int nLength) { m_aOutput.WriteLength(nLength); }
        public void WriteInt32(int nValue) { m_aOutput.WriteInt32(nValue); }
        public void WriteInt64(long nValue) { m_aOutput.WriteInt64(nValue); }
        public void WriteBool(bool bValue) { m_aOutput.WriteBool(bValue); }
        public void WriteFloat(float fValue) { m_aOutput.WriteFloat(fValue); }
        public void WriteString(string strValue) { m_aOutput.WriteString(strValue); }
        public void WriteEnum(int nValue) { m_aOutput.WriteEnum(nValue); }

        public void WriteMessage(IMessage aMessage)
        {
            m_aOutput.WriteLength(aMessage.CalculateSize());
            aMessage.WriteTo(this);
        }

        internal static int ComputeTagSize(uint nTag) { return gpb::Google.Protobuf.CodedOutputStream.ComputeRawVarint32Size(nTag); }
        internal static int ComputeLengthSize(int nLength) { return gpb::Google.Protobuf.CodedOutputStream.ComputeLengthSize(nLength); }
        public static int ComputeInt32Size(int nValue) { return gpb::Google.Protobuf.CodedOutputStream.ComputeInt32Size(nValue); }
        public static int ComputeInt64Size(long nValue) { return gpb::Google.Protobuf.CodedOutputStream.ComputeInt64Size(nValue); }
        public static int ComputeStringSize(string strValue) { return gpb::Google.Protobuf.CodedOutputStream.ComputeStringSize(strValue); }
        public static int ComputeEnumSize(int nValue) { return gpb::Google.Protobuf.CodedOutputStream.ComputeEnumSize(nValue); }

        public static int ComputeMessageSize(IMessage aMessage)
        {
            int nSize = aMessage.CalculateSize();
            return ComputeLengthSize(nSize) + nSize;
        }
    }
}

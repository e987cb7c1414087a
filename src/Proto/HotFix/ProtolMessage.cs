/*
 * Defines protocol-buffer message types for a client-server game protocol. Each class holds a few
 * int, string or repeated-message fields and converts them to and from the protobuf wire format
 * through explicit calls on the coded streams. Every class follows the same cycle: a caller fills
 * properties, CalculateSize reports the byte count, and WriteTo emits tag-value pairs in
 * field-number order, skipping fields still at their default. On receipt the static Parser builds
 * a fresh instance, and MergeFrom reads tags until the input is exhausted, assigning known fields
 * and skipping the rest. WriteTo and CalculateSize must test the same conditions, or a buffer
 * sized in advance will not match what is written.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto.HotFix
{
	/// <summary>
	///玩家重连完成
	/// </summary>
	public sealed class PlayerReconnectFinish_S2C : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<PlayerReconnectFinish_S2C> Parser { get { return _parser; } }
		/// <summary>
		/// One parser per type, held in a static field; its factory lambda yields a new empty
		/// instance, which MergeFrom then fills from the incoming bytes.
		/// </summary>
		private static readonly pb::MessageParser<PlayerReconnectFinish_S2C> _parser = new pb::MessageParser<PlayerReconnectFinish_S2C>(() => new PlayerReconnectFinish_S2C());

		public PlayerReconnectFinish_S2C() {
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			// With no fields, the encoded form is zero bytes, so an empty payload is a complete
			// message of this type.
			int size = 0;
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// ReadTag returns 0 once the input is exhausted, which ends the loop; even a message
			// without fields drains its input this way.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						// Every tag ends up here because the type declares no fields.
						// SkipLastField advances past the value according to the wire type in the
						// tag, so extra data from the sender is discarded rather than raising an
						// error.
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	///玩家等级领取奖励 (C2S)
	/// </summary>
	public sealed class PlayerLvGetReward_C2S : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<PlayerLvGetReward_C2S> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new PlayerLvGetReward_C2S instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<PlayerLvGetReward_C2S> _parser = new pb::MessageParser<PlayerLvGetReward_C2S>(() => new PlayerLvGetReward_C2S());

		public PlayerLvGetReward_C2S() {
		}

		/// <summary>
		/// 字段 1: N等级
		/// </summary>
		public const int SnFieldNumber = 1;
		/// <summary>
		/// Starts at 0, which is also the value WriteTo leaves off the wire.
		/// </summary>
		private int sn_;

		/// <summary>
		/// N等级
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int Sn {
			get { return sn_; }
			set {
				sn_ = value;
			}
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// Zero is skipped, as in proto3 defaults: a receiver that finds no field 1 keeps its
			// own 0, so nothing is lost by omitting it.
			if (Sn != 0) {
				// Raw tag 8 is (field 1 << 3) | wire type 0, i.e. SnFieldNumber sent as a varint.
				output.WriteRawTag(8);
				output.WriteInt32(Sn);
			}
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (Sn != 0) {
				// One byte for the tag plus the varint length. Sn = 5 gives 1 + 1 = 2 and Sn = 300
				// gives 1 + 2 = 3. Any negative Sn gives 1 + 10 = 11, because negative int32
				// values are sign-extended to 64 bits on the wire.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
			}
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// Reads until ReadTag reports end of input with 0.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 8: {
						// Tag 8 is exactly what WriteTo emits; if field 1 appears more than once,
						// the last value read wins.
						Sn = input.ReadInt32();
						break;
					}
					default:
						// Unknown tags are skipped rather than rejected, and so is field 1 when it
						// arrives with another wire type, since that yields a tag other than 8.
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	///玩家等级领取奖励 (S2C)
	/// </summary>
	public sealed class PlayerLvGetReward_S2C : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<PlayerLvGetReward_S2C> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new PlayerLvGetReward_S2C instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<PlayerLvGetReward_S2C> _parser = new pb::MessageParser<PlayerLvGetReward_S2C>(() => new PlayerLvGetReward_S2C());

		public PlayerLvGetReward_S2C() {
		}

		/// <summary>
		/// 字段 1: N等级
		/// </summary>
		public const int SnFieldNumber = 1;
		/// <summary>
		/// Defaults to 0; an empty reply decodes to this value.
		/// </summary>
		private int sn_;

		/// <summary>
		/// N等级
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int Sn {
			get { return sn_; }
			set {
				sn_ = value;
			}
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// The layout is identical to the request type, so a reply with Sn 0 cannot be told
			// apart on the wire from one without Sn.
			if (Sn != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(Sn);
			}
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (Sn != 0) {
				// Must stay in step with the zero test in WriteTo. If either condition changed
				// alone, a buffer sized from this value would be too small or too large.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
			}
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 8: {
						// Only tag 8 assigns Sn; any other field is skipped below and leaves Sn
						// unchanged.
						Sn = input.ReadInt32();
						break;
					}
					default:
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	///玩家等级更新 (S2C)
	/// </summary>
	public sealed class PlayerLvUpdate_S2C : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<PlayerLvUpdate_S2C> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new PlayerLvUpdate_S2C instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<PlayerLvUpdate_S2C> _parser = new pb::MessageParser<PlayerLvUpdate_S2C>(() => new PlayerLvUpdate_S2C());

		public PlayerLvUpdate_S2C() {
		}

		/// <summary>
		/// 字段 1: 等级
		/// </summary>
		public const int LvFieldNumber = 1;
		/// <summary>
		/// Field 1, sent as a varint and omitted when 0.
		/// </summary>
		private int lv_;

		/// <summary>
		/// 等级
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int Lv {
			get { return lv_; }
			set {
				lv_ = value;
			}
		}

		/// <summary>
		/// 字段 2: 经验
		/// </summary>
		public const int ExpFieldNumber = 2;
		/// <summary>
		/// Field 2, sent as a varint and omitted when 0.
		/// </summary>
		private int exp_;

		/// <summary>
		/// 经验
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int Exp {
			get { return exp_; }
			set {
				exp_ = value;
			}
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// Each field is tested on its own. Lv 3 with Exp 0 writes only the two bytes 08 03,
			// and the receiver then reads Exp as 0.
			if (Lv != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(Lv);
			}
			if (Exp != 0) {
				// Tag 16 is (field 2 << 3) | wire type 0, matching ExpFieldNumber.
				output.WriteRawTag(16);
				output.WriteInt32(Exp);
			}
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			// Worked total: Lv = 3 and Exp = 150 give (1 + 1) + (1 + 2) = 5 bytes, since 150 needs
			// a two-byte varint.
			int size = 0;
			if (Lv != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
			}
			if (Exp != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exp);
			}
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// Fields may arrive in any order, and each case only overwrites its own property, so
			// parsing does not depend on the order used in WriteTo.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 8: {
						Lv = input.ReadInt32();
						break;
					}
					// Tag 16 maps back to Exp; a missing field 2 leaves Exp at its current value.
					case 16: {
						Exp = input.ReadInt32();
						break;
					}
					default:
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	/// 客户端连续性心跳前端请求
	/// C2S
	/// </summary>
	public sealed class HeartBeat_C2S : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<HeartBeat_C2S> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new HeartBeat_C2S instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<HeartBeat_C2S> _parser = new pb::MessageParser<HeartBeat_C2S>(() => new HeartBeat_C2S());

		public HeartBeat_C2S() {
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			// A heartbeat request carries no fields, so its size is always 0.
			int size = 0;
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// Each tag is skipped, since the type has no fields to assign.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						// Extra fields from the sender are passed over by wire type and dropped.
						input.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// 客户端连续性心跳服务端回复
	/// S2C
	/// </summary>
	public sealed class HeartBeat_S2C : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<HeartBeat_S2C> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new HeartBeat_S2C instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<HeartBeat_S2C> _parser = new pb::MessageParser<HeartBeat_S2C>(() => new HeartBeat_S2C());

		public HeartBeat_S2C() {
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			// The heartbeat reply is empty on the wire as well, so its size is always 0.
			int size = 0;
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// Consumes the whole input even though nothing is kept.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						// Any tag falls through to here and its value is skipped.
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	/// 初始化客户端存档数据
	/// </summary>
	public sealed class InitClientSaveData_S2C : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<InitClientSaveData_S2C> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new InitClientSaveData_S2C instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<InitClientSaveData_S2C> _parser = new pb::MessageParser<InitClientSaveData_S2C>(() => new InitClientSaveData_S2C());
		/// <summary>
		/// Codec for field 1 with tag 10, which is (1 &lt;&lt; 3) | wire type 2, length-delimited.
		/// Each PlayerClientVO element is written with its own tag, length prefix and body, and
		/// read back through PlayerClientVO.Parser.
		/// </summary>
		private static readonly pb::FieldCodec<global::Proto.HotFix.PlayerClientVO> _repeated_ltPlayerClientVO_codec
			= pb::FieldCodec.ForMessage(10, global::Proto.HotFix.PlayerClientVO.Parser);
		/// <summary>
		/// Readonly and created with the instance, so the list is never null. Without a setter,
		/// callers change the contents by adding to or clearing this same list.
		/// </summary>
		private readonly pbc::RepeatedField<global::Proto.HotFix.PlayerClientVO> ltPlayerClientVO_ = new pbc::RepeatedField<global::Proto.HotFix.PlayerClientVO>();

		public InitClientSaveData_S2C() {
		}

		/// <summary>
		/// 字段 1: 集合信息
		/// </summary>
		public const int LtPlayerClientVOFieldNumber = 1;

		/// <summary>
		/// 集合信息
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public Google.Protobuf.Collections.RepeatedField<global::Proto.HotFix.PlayerClientVO> LtPlayerClientVO {
			// Returns the backing list itself, so edits made through this property change what
			// WriteTo sends.
			get { return ltPlayerClientVO_; }
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// Writes one tagged entry per element, in list order. An empty list writes nothing at
			// all.
			ltPlayerClientVO_.WriteTo(output, _repeated_ltPlayerClientVO_codec);
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			// The codec adds tag, length prefix and body for every element, so the total is 0 only
			// for an empty list.
			size += ltPlayerClientVO_.CalculateSize(_repeated_ltPlayerClientVO_codec);
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 10: {
						// Appends rather than replaces. Merging two payloads into one instance
						// concatenates their lists, so clear the list before reusing an instance.
						ltPlayerClientVO_.AddEntriesFrom(input, _repeated_ltPlayerClientVO_codec);
						break;
					}
					default:
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	/// 客户端存档数据
	/// </summary>
	public sealed class ClientSaveData_C2S : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<ClientSaveData_C2S> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new ClientSaveData_C2S instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<ClientSaveData_C2S> _parser = new pb::MessageParser<ClientSaveData_C2S>(() => new ClientSaveData_C2S());
		/// <summary>
		/// The codec settings match those in InitClientSaveData_S2C. The two types therefore share
		/// one wire layout for the PlayerClientVO list, and bytes written by either parse as the
		/// other.
		/// </summary>
		private static readonly pb::FieldCodec<global::Proto.HotFix.PlayerClientVO> _repeated_ltPlayerClientVO_codec
			= pb::FieldCodec.ForMessage(10, global::Proto.HotFix.PlayerClientVO.Parser);
		/// <summary>
		/// Never null and only ever mutated in place, as with the list in InitClientSaveData_S2C.
		/// </summary>
		private readonly pbc::RepeatedField<global::Proto.HotFix.PlayerClientVO> ltPlayerClientVO_ = new pbc::RepeatedField<global::Proto.HotFix.PlayerClientVO>();

		public ClientSaveData_C2S() {
		}

		/// <summary>
		/// 字段 1: 集合信息
		/// </summary>
		public const int LtPlayerClientVOFieldNumber = 1;

		/// <summary>
		/// 集合信息
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public Google.Protobuf.Collections.RepeatedField<global::Proto.HotFix.PlayerClientVO> LtPlayerClientVO {
			// Exposes the backing list, so callers fill it before calling WriteTo.
			get { return ltPlayerClientVO_; }
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// Elements go out in list order, and AddEntriesFrom appends them in the order read, so
			// the sequence survives the round trip.
			ltPlayerClientVO_.WriteTo(output, _repeated_ltPlayerClientVO_codec);
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			// Counts all elements; with none the message encodes to 0 bytes.
			size += ltPlayerClientVO_.CalculateSize(_repeated_ltPlayerClientVO_codec);
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 10: {
						// Each tag-10 entry adds one PlayerClientVO to the end of the list.
						ltPlayerClientVO_.AddEntriesFrom(input, _repeated_ltPlayerClientVO_codec);
						break;
					}
					default:
						input.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// 登录账号(C2S)
	/// </summary>
	public sealed class ReqPlayerLogin_C2S : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<ReqPlayerLogin_C2S> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new ReqPlayerLogin_C2S instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<ReqPlayerLogin_C2S> _parser = new pb::MessageParser<ReqPlayerLogin_C2S>(() => new ReqPlayerLogin_C2S());

		public ReqPlayerLogin_C2S() {
		}

		/// <summary>
		/// 字段 1: openId
		/// </summary>
		public const int OpenIdFieldNumber = 1;
		/// <summary>
		/// Starts as an empty string rather than null, so the Length checks in WriteTo and
		/// CalculateSize never dereference null.
		/// </summary>
		private string openId_ = "";

		/// <summary>
		/// openId
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public string OpenId {
			get { return openId_; }
			set {
				// CheckNotNull throws ArgumentNullException for null, which keeps the non-null
				// rule the serializer depends on; assign an empty string to clear the field.
				openId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// An empty OpenId is omitted, so the receiver cannot tell it apart from a missing
			// field.
			if (OpenId.Length != 0) {
				// Tag 10 is field 1 with wire type 2: the string is sent as a varint byte count
				// followed by its UTF-8 bytes.
				output.WriteRawTag(10);
				output.WriteString(OpenId);
			}
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (OpenId.Length != 0) {
				// ComputeStringSize covers the length prefix and the UTF-8 bytes, which can exceed
				// the character count. "abc" costs 1 + 1 + 3 = 5 bytes, while non-ASCII characters
				// take two to four bytes each.
				size += 1 + pb::CodedOutputStream.ComputeStringSize(OpenId);
			}
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 10: {
						// Decodes the length-delimited bytes as UTF-8 and stores them through the
						// checked setter.
						OpenId = input.ReadString();
						break;
					}
					default:
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	/// 登录账号返回 (S2C)
	/// </summary>
	public sealed class ResPlayerLogin_S2C : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<ResPlayerLogin_S2C> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new ResPlayerLogin_S2C instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<ResPlayerLogin_S2C> _parser = new pb::MessageParser<ResPlayerLogin_S2C>(() => new ResPlayerLogin_S2C());

		public ResPlayerLogin_S2C() {
		}

		/// <summary>
		/// 字段 1: 状态
		/// </summary>
		public const int StatusFieldNumber = 1;
		/// <summary>
		/// Defaults to 0, which is what an empty reply decodes to.
		/// </summary>
		private int status_;

		/// <summary>
		/// 状态
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int Status {
			get { return status_; }
			set {
				status_ = value;
			}
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// A Status of 0 is never sent. Whatever meaning 0 has for the caller, it is also the
			// value an empty reply produces.
			if (Status != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(Status);
			}
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (Status != 0) {
				// Status = 1 gives 2 bytes, and a negative Status gives 11.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Status);
			}
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 8: {
						// The last tag-8 value in the input decides Status.
						Status = input.ReadInt32();
						break;
					}
					default:
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	/// 物品奖励
	/// </summary>
	public sealed class NormalRewardUI_S2C : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<NormalRewardUI_S2C> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new NormalRewardUI_S2C instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<NormalRewardUI_S2C> _parser = new pb::MessageParser<NormalRewardUI_S2C>(() => new NormalRewardUI_S2C());
		/// <summary>
		/// Field 1 and length-delimited, so each RewardVO is read back through RewardVO.Parser.
		/// </summary>
		private static readonly pb::FieldCodec<global::Proto.HotFix.RewardVO> _repeated_rewardVO_codec
			= pb::FieldCodec.ForMessage(10, global::Proto.HotFix.RewardVO.Parser);
		/// <summary>
		/// Created once per instance and never reassigned; the list can be empty but not null.
		/// </summary>
		private readonly pbc::RepeatedField<global::Proto.HotFix.RewardVO> rewardVO_ = new pbc::RepeatedField<global::Proto.HotFix.RewardVO>();

		public NormalRewardUI_S2C() {
		}

		/// <summary>
		/// 字段 1: N数量
		/// </summary>
		public const int RewardVOFieldNumber = 1;

		/// <summary>
		/// N数量
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public Google.Protobuf.Collections.RepeatedField<global::Proto.HotFix.RewardVO> RewardVO {
			// Returns the list itself, so a sender populates rewards by adding to it.
			get { return rewardVO_; }
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// An empty reward list produces a zero-length message.
			rewardVO_.WriteTo(output, _repeated_rewardVO_codec);
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			// The size grows with each RewardVO by its tag, length prefix and encoded body.
			size += rewardVO_.CalculateSize(_repeated_rewardVO_codec);
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 10: {
						// Each tag-10 entry becomes one appended RewardVO, in arrival order;
						// entries already in the list stay.
						rewardVO_.AddEntriesFrom(input, _repeated_rewardVO_codec);
						break;
					}
					default:
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	/// 每日签到初始化 (S2C)
	/// </summary>
	public sealed class SigninInit_S2C : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<SigninInit_S2C> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new SigninInit_S2C instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<SigninInit_S2C> _parser = new pb::MessageParser<SigninInit_S2C>(() => new SigninInit_S2C());

		public SigninInit_S2C() {
		}

		/// <summary>
		/// 字段 1: 当前天数
		/// </summary>
		public const int CurrDayFieldNumber = 1;
		/// <summary>
		/// Field 1 as a varint, omitted when 0.
		/// </summary>
		private int currDay_;

		/// <summary>
		/// 当前天数
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CurrDay {
			get { return currDay_; }
			set {
				currDay_ = value;
			}
		}

		/// <summary>
		/// 字段 2: 签到(0,1)**N0
		/// </summary>
		public const int SignInfoFieldNumber = 2;
		/// <summary>
		/// Field 2. The code here treats it as a plain int32 and applies no further interpretation.
		/// </summary>
		private int signInfo_;

		/// <summary>
		/// 签到(0,1)**N0
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int SignInfo {
			get { return signInfo_; }
			set {
				signInfo_ = value;
			}
		}

		/// <summary>
		/// 字段 3: 领取(0,1)**N0
		/// </summary>
		public const int RewardInfoFieldNumber = 3;
		/// <summary>
		/// Field 3, likewise a plain int32 in this class.
		/// </summary>
		private int rewardInfo_;

		/// <summary>
		/// 领取(0,1)**N0
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int RewardInfo {
			get { return rewardInfo_; }
			set {
				rewardInfo_ = value;
			}
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// The three fields are independent, and any of them that is 0 is left out. CurrDay 2
			// with the others at 0 writes only 08 02.
			if (CurrDay != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(CurrDay);
			}
			if (SignInfo != 0) {
				output.WriteRawTag(16);
				output.WriteInt32(SignInfo);
			}
			if (RewardInfo != 0) {
				output.WriteRawTag(24);
				// Tag 24 is (field 3 << 3) | wire type 0.
				output.WriteInt32(RewardInfo);
			}
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (CurrDay != 0) {
				// Each nonzero field costs its tag byte plus its varint length.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrDay);
			}
			if (SignInfo != 0) {
				// If the top bit of SignInfo is set, the int is negative, ComputeInt32Size returns
				// 10, and the field costs 11 bytes.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(SignInfo);
			}
			if (RewardInfo != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(RewardInfo);
			}
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 8: {
						// Tags 8, 16 and 24 map to fields 1, 2 and 3; a field that is absent keeps
						// its previous value.
						CurrDay = input.ReadInt32();
						break;
					}
					case 16: {
						SignInfo = input.ReadInt32();
						break;
					}
					case 24: {
						RewardInfo = input.ReadInt32();
						break;
					}
					default:
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	/// 领取签到奖励 (C2S)
	/// </summary>
	public sealed class SigninGetReward_C2S : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<SigninGetReward_C2S> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new SigninGetReward_C2S instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<SigninGetReward_C2S> _parser = new pb::MessageParser<SigninGetReward_C2S>(() => new SigninGetReward_C2S());

		public SigninGetReward_C2S() {
		}

		/// <summary>
		/// 字段 1: 领取天数
		/// </summary>
		public const int NDayFieldNumber = 1;
		/// <summary>
		/// Field 1, defaulting to 0.
		/// </summary>
		private int nDay_;

		/// <summary>
		/// 领取天数
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int NDay {
			get { return nDay_; }
			set {
				nDay_ = value;
			}
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// NDay 0 is never sent, so a request with NDay 0 arrives identical to an empty
			// request.
			if (NDay != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(NDay);
			}
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (NDay != 0) {
				// NDay = 7 gives 1 + 1 = 2 bytes.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(NDay);
			}
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 8: {
						// The last tag-8 value read sets NDay.
						NDay = input.ReadInt32();
						break;
					}
					default:
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	/// 领取签到奖励 (S2C)
	/// </summary>
	public sealed class SigninGetReward_S2C : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<SigninGetReward_S2C> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new SigninGetReward_S2C instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<SigninGetReward_S2C> _parser = new pb::MessageParser<SigninGetReward_S2C>(() => new SigninGetReward_S2C());

		public SigninGetReward_S2C() {
		}

		/// <summary>
		/// 字段 1: 领取天数
		/// </summary>
		public const int NDayFieldNumber = 1;
		/// <summary>
		/// Field 1, sharing its layout with the request type.
		/// </summary>
		private int nDay_;

		/// <summary>
		/// 领取天数
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int NDay {
			get { return nDay_; }
			set {
				nDay_ = value;
			}
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// As in the request, a 0 value is left off the wire.
			if (NDay != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(NDay);
			}
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (NDay != 0) {
				// Must apply the same zero test as WriteTo so that sizes agree.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(NDay);
			}
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 8: {
						// Tag 8 maps back to NDay; other fields are skipped.
						NDay = input.ReadInt32();
						break;
					}
					default:
						input.SkipLastField();
						break;
				}
			}
		}
	}
	/// <summary>
	/// 每日签到 (S2C)
	/// </summary>
	public sealed class SigninUpdate_S2C : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<SigninUpdate_S2C> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new SigninUpdate_S2C instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<SigninUpdate_S2C> _parser = new pb::MessageParser<SigninUpdate_S2C>(() => new SigninUpdate_S2C());

		public SigninUpdate_S2C() {
		}

		/// <summary>
		/// 字段 1: 当前天数
		/// </summary>
		public const int CurrDayFieldNumber = 1;
		/// <summary>
		/// Fields 1 to 3 here have the same numbers and types as in SigninInit_S2C, so the two
		/// encodings are interchangeable.
		/// </summary>
		private int currDay_;

		/// <summary>
		/// 当前天数
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CurrDay {
			get { return currDay_; }
			set {
				currDay_ = value;
			}
		}

		/// <summary>
		/// 字段 2: 签到(0,1)**N0
		/// </summary>
		public const int SignInfoFieldNumber = 2;
		private int signInfo_;

		/// <summary>
		/// 签到(0,1)**N0
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int SignInfo {
			get { return signInfo_; }
			set {
				signInfo_ = value;
			}
		}

		/// <summary>
		/// 字段 3: 领取(0,1)**N0
		/// </summary>
		public const int RewardInfoFieldNumber = 3;
		private int rewardInfo_;

		/// <summary>
		/// 领取(0,1)**N0
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int RewardInfo {
			get { return rewardInfo_; }
			set {
				rewardInfo_ = value;
			}
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// Writes the fields in ascending field number, each only when nonzero.
			if (CurrDay != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(CurrDay);
			}
			if (SignInfo != 0) {
				output.WriteRawTag(16);
				output.WriteInt32(SignInfo);
			}
			if (RewardInfo != 0) {
				output.WriteRawTag(24);
				output.WriteInt32(RewardInfo);
			}
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (CurrDay != 0) {
				// Mirrors the three zero tests in WriteTo, one term per field.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrDay);
			}
			if (SignInfo != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(SignInfo);
			}
			if (RewardInfo != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(RewardInfo);
			}
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 8: {
						// Each case overwrites its own property, so partial updates leave the
						// other fields untouched when merging into an existing instance.
						CurrDay = input.ReadInt32();
						break;
					}
					case 16: {
						SignInfo = input.ReadInt32();
						break;
					}
					case 24: {
						RewardInfo = input.ReadInt32();
						break;
					}
					default:
						input.SkipLastField();
						break;
				}
			}
		}
	}

	/// <summary>
	/// 天赋预习
	/// </summary>
	public sealed class SubTalentDataVO : IMessage
	{
		/// <summary>
		/// 消息解析器
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public static global::Google.Protobuf.MessageParser<SubTalentDataVO> Parser { get { return _parser; } }
		/// <summary>
		/// Supplies new SubTalentDataVO instances for the parser to fill through MergeFrom.
		/// </summary>
		private static readonly pb::MessageParser<SubTalentDataVO> _parser = new pb::MessageParser<SubTalentDataVO>(() => new SubTalentDataVO());

		public SubTalentDataVO() {
		}

		/// <summary>
		/// 字段 1: n天赋SN
		/// </summary>
		public const int NTalentSNFieldNumber = 1;
		/// <summary>
		/// Field 1 as a varint, omitted when 0.
		/// </summary>
		private int nTalentSN_;

		/// <summary>
		/// n天赋SN
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int NTalentSN {
			get { return nTalentSN_; }
			set {
				nTalentSN_ = value;
			}
		}

		/// <summary>
		/// 字段 2: n步骤
		/// </summary>
		public const int NStepFieldNumber = 2;
		/// <summary>
		/// Field 2 as a varint, omitted when 0.
		/// </summary>
		private int nStep_;

		/// <summary>
		/// n步骤
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int NStep {
			get { return nStep_; }
			set {
				nStep_ = value;
			}
		}

		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="output">目标流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void WriteTo(pb::CodedOutputStream output) {
			// NTalentSN 4 with NStep 2 writes 08 04 10 02, four bytes in all.
			if (NTalentSN != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(NTalentSN);
			}
			if (NStep != 0) {
				output.WriteRawTag(16);
				output.WriteInt32(NStep);
			}
		}

		/// <summary>
		/// 计算序列化大小
		/// </summary>
		/// <returns>序列化后大小</returns>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public int CalculateSize() {
			int size = 0;
			if (NTalentSN != 0) {
				// The same example yields (1 + 1) + (1 + 1) = 4, matching WriteTo.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(NTalentSN);
			}
			if (NStep != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(NStep);
			}
			return size;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="input">源流</param>
		[global::System.Diagnostics.DebuggerNonUserCode]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					case 8: {
						// Tags 8 and 16 map back to NTalentSN and NStep.
						NTalentSN = input.ReadInt32();
						break;
					}
					case 16: {
						NStep = input.ReadInt32();
						break;
					}
					default:
						// Unknown or mistyped fields are skipped, so this type tolerates a sender
						// with extra fields.
						input.SkipLastField();
						break;
				}
			}
		}
	}
}

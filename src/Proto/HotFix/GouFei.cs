/*
 * Message classes for the Google.Protobuf runtime: an empty GouFeiStart pair, GouFeiEnd request
 * and result messages, hero and item records with list, update, level and selection messages built
 * on them, and a message carrying Gold and Diamond. Each class implements IMessage by hand with
 * three methods that must stay in step. WriteTo emits the set fields in ascending field-number
 * order and skips default values. CalculateSize predicts exactly those bytes. MergeFrom reads tags
 * until the input ends. HeroInfoVO and ItemInfoVO are nested inside the list and update messages
 * through static FieldCodec instances, and each class exposes one shared static MessageParser that
 * builds a fresh instance and merges input into it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Proto.HotFix {
    #region Messages
    /// <summary>
    /// Has no fields, so an instance encodes to zero bytes. Parsing any input yields an empty
    /// instance, because every tag falls to the default branch and is skipped.
    /// </summary>
    public sealed class GouFeiStart_C2S : pb::IMessage {
        /// <summary>
        /// Parser is the static entry point for decoding. MessageParser calls the factory given to
        /// _parser for a new instance and then runs MergeFrom on it, so each parse produces an
        /// independent object.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<GouFeiStart_C2S> Parser { get { return _parser; } }

        /// <summary>
        /// Writes nothing; an encoded GouFeiStart_C2S is an empty byte sequence, which is still a
        /// valid message.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            // Must match WriteTo byte for byte. Zero here agrees with the empty WriteTo above.
            int size = 0;
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // ReadTag returns 0 when the input, or the current length-limited sub-message, is
            // exhausted. That is the only exit from this loop.
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  // Unknown fields are skipped and not retained. Bytes from a sender with more
                  // fields are dropped, and re-encoding this object will not reproduce them.
                  input.SkipLastField();
                  break;
              }
            }
        }
        /// <summary>
        /// Static and readonly, so it is created once at type initialisation and shared by every
        /// caller of Parser.
        /// </summary>
        private static readonly pb::MessageParser<GouFeiStart_C2S> _parser = new pb::MessageParser<GouFeiStart_C2S>(() => new GouFeiStart_C2S());
    }

    /// <summary>
    /// Same empty shape as GouFeiStart_C2S. On the wire the two are indistinguishable, so the
    /// receiver must know from context which type to parse.
    /// </summary>
    public sealed class GouFeiStart_S2C : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<GouFeiStart_S2C> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            return size;
        }

        /// <summary>
        /// Consumes and discards every field in the input, leaving the instance empty.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
              }
            }
        }
        private static readonly pb::MessageParser<GouFeiStart_S2C> _parser = new pb::MessageParser<GouFeiStart_S2C>(() => new GouFeiStart_S2C());
    }

    /// <summary>
    /// Carries a nested FightResultVO as field 1 and an int NRank as field 2. A missing ResultVO
    /// and a zero NRank are both omitted on the wire.
    /// </summary>
    public sealed class GouFeiEnd_C2S : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<GouFeiEnd_C2S> Parser { get { return _parser; } }

        /// <summary>Field number for the "ResultVO" field.</summary>
        public const int ResultVOFieldNumber = 1;
        /// <summary>
        /// Null means field 1 is absent. A parsed message whose input has no tag 10 keeps this
        /// null, so readers must check before dereferencing ResultVO.
        /// </summary>
        private FightResultVO resultVO_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public FightResultVO ResultVO {
            get {
                return resultVO_;
            }
            // No null check: assigning null is allowed and simply makes WriteTo and CalculateSize
            // leave field 1 out.
            set {
                resultVO_ = value;
            }
        }

        /// <summary>Field number for the "NRank" field.</summary>
        public const int NRankFieldNumber = 2;
        /// <summary>
        /// Zero is the default and is never sent, so a receiver cannot tell NRank = 0 from an NRank
        /// that was never set.
        /// </summary>
        private int nRank_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int NRank {
            get {
                return nRank_;
            }
            set {
                nRank_ = value;
            }
        }

        /// <summary>
        /// Fields go out in field-number order, 1 then 2. The length prefix for an embedded message
        /// comes from CalculateSize, so any change here needs the same change there.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (resultVO_ != null) {
                // Tag 10 is (field 1 << 3) | wire type 2, the length-delimited type used for
                // embedded messages.
                output.WriteRawTag(10);
                // WriteMessage writes the nested message's length as a varint, taken from its
                // CalculateSize, followed by its bytes.
                output.WriteMessage(ResultVO);
            }
            if (NRank != 0) {
                // Tag 16 is (field 2 << 3) | wire type 0, a varint.
                output.WriteRawTag(16);
                output.WriteInt32(NRank);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (resultVO_ != null) {
                // One tag byte plus ComputeMessageSize, which covers the length varint and the
                // body. A FightResultVO whose body is 4 bytes adds 1 + 1 + 4 = 6.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(ResultVO);
            }
            if (NRank != 0) {
                // Int32 is a sign-extended varint. NRank = 5 costs 1 + 1 = 2 bytes, NRank = 300
                // costs 1 + 2 = 3, and any negative NRank such as -1 costs 1 + 10 = 11.
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(NRank);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            // Works as a merge and not as a reset. Calling MergeFrom on an object that already
            // holds values overwrites only the fields present in the input.
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 10: {
                  // The nested object is created lazily on the first tag 10. If ResultVO was
                  // already set, the incoming bytes are merged into that existing instance instead
                  // of replacing it.
                  if (resultVO_ == null) {
                    resultVO_ = new FightResultVO();
                  }
                  // ReadMessage reads the length prefix and limits the input to that many bytes
                  // while the nested MergeFrom runs. If tag 10 appears twice, the second
                  // occurrence merges into the first.
                  input.ReadMessage(resultVO_);
                  break;
                }
                case 16: {
                  // A scalar appearing more than once keeps the last value read.
                  NRank = input.ReadInt32();
                  break;
                }
              }
            }
        }
        /// <summary>
        /// Factory for GouFeiEnd_C2S, used by Parser.
        /// </summary>
        private static readonly pb::MessageParser<GouFeiEnd_C2S> _parser = new pb::MessageParser<GouFeiEnd_C2S>(() => new GouFeiEnd_C2S());
    }

    /// <summary>
    /// Holds Victory (field 1, bool), NRank (field 2, int) and a list of RewardVO (field 3). A
    /// false Victory, a zero NRank and an empty Reward list are all omitted.
    /// </summary>
    public sealed class GouFeiEnd_S2C : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<GouFeiEnd_S2C> Parser { get { return _parser; } }

        /// <summary>Field number for the "Victory" field.</summary>
        public const int VictoryFieldNumber = 1;
        /// <summary>
        /// False is the default and is never written, so an absent field 1 parses as false.
        /// </summary>
        private bool victory_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Victory {
            get {
                return victory_;
            }
            set {
                victory_ = value;
            }
        }

        /// <summary>Field number for the "NRank" field.</summary>
        public const int NRankFieldNumber = 2;
        private int nRank_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int NRank {
            get {
                return nRank_;
            }
            set {
                nRank_ = value;
            }
        }

        /// <summary>Field number for the "Reward" field.</summary>
        public const int RewardFieldNumber = 3;
        /// <summary>
        /// Readonly and exposed only through a getter. Callers fill the existing list instead of
        /// assigning a new one, and the list is never null.
        /// </summary>
        private readonly pbc::RepeatedField<RewardVO> reward_ = new pbc::RepeatedField<RewardVO>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<RewardVO> Reward {
            get { return reward_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // A bool is written only when true, as tag 8 followed by the single byte 1.
            if (Victory != false) {
                output.WriteRawTag(8);
                output.WriteBool(Victory);
            }
            if (NRank != 0) {
                output.WriteRawTag(16);
                output.WriteInt32(NRank);
            }
            // Each element is written as its own tag-26 record with a length prefix. An empty list
            // writes nothing, so the empty and missing cases look the same.
            reward_.WriteTo(output, _repeated_reward_codec);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (Victory != false) {
                // A true bool always costs 2 bytes: 1 for tag 8 and 1 for the value.
                size += 1 + 1;
            }
            if (NRank != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(NRank);
            }
            // Adds tag, length and body for each element. Two RewardVO bodies of 3 and 5 bytes add
            // (1 + 1 + 3) + (1 + 1 + 5) = 12.
            size += reward_.CalculateSize(_repeated_reward_codec);
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 8: {
                  // ReadBool treats any non-zero varint as true.
                  Victory = input.ReadBool();
                  break;
                }
                case 16: {
                  NRank = input.ReadInt32();
                  break;
                }
                case 26: {
                  // Each tag 26 appends one parsed RewardVO. MergeFrom on an instance that already
                  // has rewards grows the list instead of replacing it, so clear Reward first to
                  // reuse an object.
                  reward_.AddEntriesFrom(input, _repeated_reward_codec);
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<GouFeiEnd_S2C> _parser = new pb::MessageParser<GouFeiEnd_S2C>(() => new GouFeiEnd_S2C());
        /// <summary>
        /// Tag 26 is (field 3 &lt;&lt; 3) | wire type 2. The codec writes each element under that
        /// tag and parses it with RewardVO.Parser.
        /// </summary>
        private static readonly pb::FieldCodec<RewardVO> _repeated_reward_codec
            = pb::FieldCodec.ForMessage(26, RewardVO.Parser);
    }

    /// <summary>
    /// Record of three int fields Sn, Lv and Exp (fields 1 to 3). It is the element type of
    /// PlayerLoginInitHero_S2C.HeroInfoData and HeroUpdate_S2C.Vo, and the nested value of
    /// HeroLvUp_S2C.Vo.
    /// </summary>
    public sealed class HeroInfoVO : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<HeroInfoVO> Parser { get { return _parser; } }

        /// <summary>Field number for the "Sn" field.</summary>
        public const int SnFieldNumber = 1;
        private int sn_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Sn {
            get {
                return sn_;
            }
            set {
                sn_ = value;
            }
        }

        /// <summary>Field number for the "Lv" field.</summary>
        public const int LvFieldNumber = 2;
        private int lv_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Lv {
            get {
                return lv_;
            }
            set {
                lv_ = value;
            }
        }

        /// <summary>Field number for the "Exp" field.</summary>
        public const int ExpFieldNumber = 3;
        private int exp_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Exp {
            get {
                return exp_;
            }
            set {
                exp_ = value;
            }
        }

        /// <summary>
        /// Writes Sn, Lv and Exp in that order, each only when non-zero. An all-zero HeroInfoVO
        /// encodes to zero bytes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (Sn != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(Sn);
            }
            if (Lv != 0) {
                output.WriteRawTag(16);
                output.WriteInt32(Lv);
            }
            if (Exp != 0) {
                // Tag 24 is (field 3 << 3) | wire type 0.
                output.WriteRawTag(24);
                output.WriteInt32(Exp);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (Sn != 0) {
                // Example: Sn = 150 needs a 2-byte varint, because values from 128 to 16383 take
                // two bytes, so this adds 3. The encoded bytes are 0x08 0x96 0x01.
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
            }
            if (Lv != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
            }
            if (Exp != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exp);
            }
            return size;
        }

        /// <summary>
        /// Reads Sn, Lv and Exp in whatever order they arrive. A field absent from the input keeps
        /// its current value, which is 0 on a freshly created instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 8: {
                  Sn = input.ReadInt32();
                  break;
                }
                case 16: {
                  Lv = input.ReadInt32();
                  break;
                }
                case 24: {
                  Exp = input.ReadInt32();
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<HeroInfoVO> _parser = new pb::MessageParser<HeroInfoVO>(() => new HeroInfoVO());
    }

    /// <summary>
    /// Pairs an int SelectHeroSN (field 1) with a list of HeroInfoVO (field 2). Nothing in this
    /// class requires SelectHeroSN to match an Sn in the list.
    /// </summary>
    public sealed class PlayerLoginInitHero_S2C : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<PlayerLoginInitHero_S2C> Parser { get { return _parser; } }

        /// <summary>Field number for the "SelectHeroSN" field.</summary>
        public const int SelectHeroSNFieldNumber = 1;
        private int selectHeroSN_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int SelectHeroSN {
            get {
                return selectHeroSN_;
            }
            set {
                selectHeroSN_ = value;
            }
        }

        /// <summary>Field number for the "HeroInfoData" field.</summary>
        public const int HeroInfoDataFieldNumber = 2;
        /// <summary>
        /// Readonly list. Decoding appends to it, and encoding writes every element in list order.
        /// </summary>
        private readonly pbc::RepeatedField<HeroInfoVO> heroInfoData_ = new pbc::RepeatedField<HeroInfoVO>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<HeroInfoVO> HeroInfoData {
            get { return heroInfoData_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // Zero is omitted, so a SelectHeroSN of 0 reads back the same as an unset one.
            if (SelectHeroSN != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(SelectHeroSN);
            }
            // The list follows field 1, so field numbers stay in ascending order on the wire.
            heroInfoData_.WriteTo(output, _repeated_heroInfoData_codec);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (SelectHeroSN != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(SelectHeroSN);
            }
            // Example: SelectHeroSN = 1 and one HeroInfoVO with Sn = 1, Lv = 1 gives a body of 4
            // bytes, for a total of 2 + (1 + 1 + 4) = 8.
            size += heroInfoData_.CalculateSize(_repeated_heroInfoData_codec);
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 8: {
                  SelectHeroSN = input.ReadInt32();
                  break;
                }
                case 18: {
                  // Each tag-18 record becomes one HeroInfoVO appended in arrival order.
                  heroInfoData_.AddEntriesFrom(input, _repeated_heroInfoData_codec);
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<PlayerLoginInitHero_S2C> _parser = new pb::MessageParser<PlayerLoginInitHero_S2C>(() => new PlayerLoginInitHero_S2C());
        /// <summary>
        /// Tag 18 is (field 2 &lt;&lt; 3) | wire type 2. Element parsing goes through
        /// HeroInfoVO.Parser, so each entry is a new object.
        /// </summary>
        private static readonly pb::FieldCodec<HeroInfoVO> _repeated_heroInfoData_codec
            = pb::FieldCodec.ForMessage(18, HeroInfoVO.Parser);
    }

    /// <summary>
    /// Wraps only a repeated HeroInfoVO as field 1 under tag 10. Its wire layout matches
    /// HeroLvUp_S2C when that message carries a Vo and this list has exactly one entry.
    /// </summary>
    public sealed class HeroUpdate_S2C : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<HeroUpdate_S2C> Parser { get { return _parser; } }

        /// <summary>Field number for the "Vo" field.</summary>
        public const int VoFieldNumber = 1;
        private readonly pbc::RepeatedField<HeroInfoVO> vo_ = new pbc::RepeatedField<HeroInfoVO>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<HeroInfoVO> Vo {
            get { return vo_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // Each element is written under tag 10. An empty Vo list produces an empty message.
            vo_.WriteTo(output, _repeated_vo_codec);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            // Example: two HeroInfoVO entries whose bodies are 4 bytes each give (1 + 1 + 4) × 2 =
            // 12.
            size += vo_.CalculateSize(_repeated_vo_codec);
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 10: {
                  // Appends, so repeated MergeFrom calls on one instance accumulate entries.
                  vo_.AddEntriesFrom(input, _repeated_vo_codec);
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<HeroUpdate_S2C> _parser = new pb::MessageParser<HeroUpdate_S2C>(() => new HeroUpdate_S2C());
        /// <summary>
        /// Tag 10 is (field 1 &lt;&lt; 3) | wire type 2.
        /// </summary>
        private static readonly pb::FieldCodec<HeroInfoVO> _repeated_vo_codec
            = pb::FieldCodec.ForMessage(10, HeroInfoVO.Parser);
    }

    /// <summary>
    /// Single int Sn as field 1. Sn = 0 encodes to an empty message, the same bytes as a default
    /// instance.
    /// </summary>
    public sealed class HeroLvUp_C2S : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<HeroLvUp_C2S> Parser { get { return _parser; } }

        /// <summary>Field number for the "Sn" field.</summary>
        public const int SnFieldNumber = 1;
        private int sn_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Sn {
            get {
                return sn_;
            }
            set {
                sn_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // Same single-varint layout as HeroSetUse_C2S and HeroSetUse_S2C. The bytes of those
            // three messages are interchangeable, so type selection has to come from outside the
            // payload.
            if (Sn != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(Sn);
            }
        }

        /// <summary>
        /// Zero for an unset Sn, otherwise 1 tag byte plus the varint, for example 2 bytes when Sn
        /// is 1 to 127.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (Sn != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 8: {
                  Sn = input.ReadInt32();
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<HeroLvUp_C2S> _parser = new pb::MessageParser<HeroLvUp_C2S>(() => new HeroLvUp_C2S());
    }

    /// <summary>
    /// Holds one optional HeroInfoVO as field 1. A null Vo encodes to an empty message.
    /// </summary>
    public sealed class HeroLvUp_S2C : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<HeroLvUp_S2C> Parser { get { return _parser; } }

        /// <summary>Field number for the "Vo" field.</summary>
        public const int VoFieldNumber = 1;
        /// <summary>
        /// Null until set or until a tag 10 is parsed. Readers must check before accessing the Vo
        /// fields.
        /// </summary>
        private HeroInfoVO vo_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public HeroInfoVO Vo {
            get {
                return vo_;
            }
            set {
                vo_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // A non-null but all-zero HeroInfoVO is still written, as tag 10 with length 0, so
            // presence survives the round trip even though the nested fields do not.
            if (vo_ != null) {
                output.WriteRawTag(10);
                output.WriteMessage(Vo);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (vo_ != null) {
                // Example: Vo with Sn = 1, Lv = 2 and Exp = 0 has a 4-byte body, so the total is 1
                // + 1 + 4 = 6. An empty Vo gives 1 + 1 + 0 = 2.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Vo);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 10: {
                  // Created on the first tag 10. Later tag-10 records merge field by field into
                  // the same HeroInfoVO.
                  if (vo_ == null) {
                    vo_ = new HeroInfoVO();
                  }
                  input.ReadMessage(vo_);
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<HeroLvUp_S2C> _parser = new pb::MessageParser<HeroLvUp_S2C>(() => new HeroLvUp_S2C());
    }

    /// <summary>
    /// Single int Sn as field 1 under tag 8, with the same encode and decode rules as HeroLvUp_C2S.
    /// </summary>
    public sealed class HeroSetUse_C2S : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<HeroSetUse_C2S> Parser { get { return _parser; } }

        /// <summary>Field number for the "Sn" field.</summary>
        public const int SnFieldNumber = 1;
        private int sn_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Sn {
            get {
                return sn_;
            }
            set {
                sn_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (Sn != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(Sn);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (Sn != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
            }
            return size;
        }

        /// <summary>
        /// Reads Sn from tag 8 and skips every other tag. The last tag 8 seen wins.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 8: {
                  Sn = input.ReadInt32();
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<HeroSetUse_C2S> _parser = new pb::MessageParser<HeroSetUse_C2S>(() => new HeroSetUse_C2S());
    }

    /// <summary>
    /// Single int SelectHeroSN as field 1. A zero value is omitted and reads back as 0.
    /// </summary>
    public sealed class HeroSetUse_S2C : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<HeroSetUse_S2C> Parser { get { return _parser; } }

        /// <summary>Field number for the "SelectHeroSN" field.</summary>
        public const int SelectHeroSNFieldNumber = 1;
        private int selectHeroSN_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int SelectHeroSN {
            get {
                return selectHeroSN_;
            }
            set {
                selectHeroSN_ = value;
            }
        }

        /// <summary>
        /// Writes tag 8 and the varint only for a non-zero SelectHeroSN.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (SelectHeroSN != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(SelectHeroSN);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (SelectHeroSN != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(SelectHeroSN);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 8: {
                  SelectHeroSN = input.ReadInt32();
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<HeroSetUse_S2C> _parser = new pb::MessageParser<HeroSetUse_S2C>(() => new HeroSetUse_S2C());
    }

    /// <summary>
    /// Record of Sn and Num (int, fields 1 and 2) and Id (long, field 3). It is the element type of
    /// both item list messages below.
    /// </summary>
    public sealed class ItemInfoVO : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ItemInfoVO> Parser { get { return _parser; } }

        /// <summary>Field number for the "Sn" field.</summary>
        public const int SnFieldNumber = 1;
        private int sn_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Sn {
            get {
                return sn_;
            }
            set {
                sn_ = value;
            }
        }

        /// <summary>Field number for the "Num" field.</summary>
        public const int NumFieldNumber = 2;
        private int num_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Num {
            get {
                return num_;
            }
            set {
                num_ = value;
            }
        }

        /// <summary>Field number for the "Id" field.</summary>
        public const int IdFieldNumber = 3;
        /// <summary>
        /// A 64-bit field sent as an int64 varint. Like the int fields, 0 means absent.
        /// </summary>
        private long id_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public long Id {
            get {
                return id_;
            }
            set {
                id_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            if (Sn != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(Sn);
            }
            if (Num != 0) {
                output.WriteRawTag(16);
                output.WriteInt32(Num);
            }
            // 0L is the default and is not sent.
            if (Id != 0L) {
                output.WriteRawTag(24);
                output.WriteInt64(Id);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (Sn != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
            }
            if (Num != 0) {
                size += 1 + pb::CodedOutputStream.ComputeInt32Size(Num);
            }
            if (Id != 0L) {
                // Int64 varints take 1 to 10 bytes. Id = 300 adds 1 + 2 = 3, and any negative Id
                // adds 1 + 10 = 11.
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(Id);
            }
            return size;
        }

        /// <summary>
        /// Fields may arrive in any order. A repeated tag overwrites the earlier value, and unknown
        /// tags are dropped.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 8: {
                  Sn = input.ReadInt32();
                  break;
                }
                case 16: {
                  Num = input.ReadInt32();
                  break;
                }
                case 24: {
                  Id = input.ReadInt64();
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<ItemInfoVO> _parser = new pb::MessageParser<ItemInfoVO>(() => new ItemInfoVO());
    }

    /// <summary>
    /// Wraps a repeated ItemInfoVO as field 1 under tag 10. ItemUpdate_S2C has the same layout, so
    /// bytes produced by one parse cleanly as the other.
    /// </summary>
    public sealed class PlayerInitItemInfo_S2C : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<PlayerInitItemInfo_S2C> Parser { get { return _parser; } }

        /// <summary>Field number for the "ItemInfoData" field.</summary>
        public const int ItemInfoDataFieldNumber = 1;
        private readonly pbc::RepeatedField<ItemInfoVO> itemInfoData_ = new pbc::RepeatedField<ItemInfoVO>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<ItemInfoVO> ItemInfoData {
            get { return itemInfoData_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // Writes each item as a tag-10 record with a length prefix. An empty list produces
            // zero bytes.
            itemInfoData_.WriteTo(output, _repeated_itemInfoData_codec);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            // Sums 1 tag byte, the length varint and the body for each item.
            size += itemInfoData_.CalculateSize(_repeated_itemInfoData_codec);
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 10: {
                  // Appends one ItemInfoVO for each tag-10 record, in arrival order.
                  itemInfoData_.AddEntriesFrom(input, _repeated_itemInfoData_codec);
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<PlayerInitItemInfo_S2C> _parser = new pb::MessageParser<PlayerInitItemInfo_S2C>(() => new PlayerInitItemInfo_S2C());
        /// <summary>
        /// Tag 10 is (field 1 &lt;&lt; 3) | wire type 2, and elements are decoded with
        /// ItemInfoVO.Parser.
        /// </summary>
        private static readonly pb::FieldCodec<ItemInfoVO> _repeated_itemInfoData_codec
            = pb::FieldCodec.ForMessage(10, ItemInfoVO.Parser);
    }

    /// <summary>
    /// Same field, tag and codec as PlayerInitItemInfo_S2C. The class name is the only difference
    /// visible in this code.
    /// </summary>
    public sealed class ItemUpdate_S2C : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ItemUpdate_S2C> Parser { get { return _parser; } }

        /// <summary>Field number for the "ItemInfoData" field.</summary>
        public const int ItemInfoDataFieldNumber = 1;
        private readonly pbc::RepeatedField<ItemInfoVO> itemInfoData_ = new pbc::RepeatedField<ItemInfoVO>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<ItemInfoVO> ItemInfoData {
            get { return itemInfoData_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // Each element is written under tag 10. Element order is preserved through a round
            // trip.
            itemInfoData_.WriteTo(output, _repeated_itemInfoData_codec);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            size += itemInfoData_.CalculateSize(_repeated_itemInfoData_codec);
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 10: {
                  // Appends, so merging into an instance that already has items grows
                  // ItemInfoData.
                  itemInfoData_.AddEntriesFrom(input, _repeated_itemInfoData_codec);
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<ItemUpdate_S2C> _parser = new pb::MessageParser<ItemUpdate_S2C>(() => new ItemUpdate_S2C());
        /// <summary>
        /// Codec for field 1 with message elements, built once at type initialisation.
        /// </summary>
        private static readonly pb::FieldCodec<ItemInfoVO> _repeated_itemInfoData_codec
            = pb::FieldCodec.ForMessage(10, ItemInfoVO.Parser);
    }

    /// <summary>
    /// Holds Gold and Diamond as long fields 1 and 2. Each is omitted when it is 0L.
    /// </summary>
    public sealed class PlayerInitMoneyBag_S2C : pb::IMessage {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<PlayerInitMoneyBag_S2C> Parser { get { return _parser; } }

        /// <summary>Field number for the "Gold" field.</summary>
        public const int GoldFieldNumber = 1;
        private long gold_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public long Gold {
            get {
                return gold_;
            }
            set {
                gold_ = value;
            }
        }

        /// <summary>Field number for the "Diamond" field.</summary>
        public const int DiamondFieldNumber = 2;
        private long diamond_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public long Diamond {
            get {
                return diamond_;
            }
            set {
                diamond_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
            // Gold is written under tag 8 as an int64 varint, for example 1000 as 0x08 0xE8 0x07.
            if (Gold != 0L) {
                output.WriteRawTag(8);
                output.WriteInt64(Gold);
            }
            // Tag 16 is (field 2 << 3) | wire type 0.
            if (Diamond != 0L) {
                output.WriteRawTag(16);
                output.WriteInt64(Diamond);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
            int size = 0;
            if (Gold != 0L) {
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(Gold);
            }
            if (Diamond != 0L) {
                // Example: Diamond = 50 adds 1 + 1 = 2, while a negative Diamond adds 1 + 10 = 11.
                size += 1 + pb::CodedOutputStream.ComputeInt64Size(Diamond);
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0) {
              switch(tag) {
                default:
                  input.SkipLastField();
                  break;
                case 8: {
                  // Overwrites Gold with the incoming value. A field missing from the input leaves
                  // the current value unchanged instead of zeroing it.
                  Gold = input.ReadInt64();
                  break;
                }
                case 16: {
                  Diamond = input.ReadInt64();
                  break;
                }
              }
            }
        }
        private static readonly pb::MessageParser<PlayerInitMoneyBag_S2C> _parser = new pb::MessageParser<PlayerInitMoneyBag_S2C>(() => new PlayerInitMoneyBag_S2C());
    }

    #endregion

}

#endregion Designer generated code

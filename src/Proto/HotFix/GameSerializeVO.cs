/*
 * Defines protocol-buffer messages for battle state: buffs, skills, talents and summons, a
 * challenge-finish flag, fight results, and the fight-reward upload and reply. Each class keeps
 * plain backing fields plus readonly repeated lists. WriteTo emits fields in ascending
 * field-number order and skips any scalar equal to its zero default. CalculateSize adds up exactly
 * the same bytes. MergeFrom reads tags until the input ends. RunTimeSkillVO nests RunTimeTalentVO
 * elements, and other classes nest IntKeyValueVO, FloatKeyValueVO or RewardVO elements through
 * per-field codecs built from those types' static parsers.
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
  /// 战斗内属性增减Buff数据
  /// </summary>
  public sealed class RunTimeBuffVO : pb::IMessage {
    /// <summary>
    /// Shared static parser. Its factory lambda gives every parse a fresh RunTimeBuffVO, so
    /// MergeFrom starts from zeroed fields and not from an earlier result.
    /// </summary>
    private static readonly pb::MessageParser<RunTimeBuffVO> _parser = new pb::MessageParser<RunTimeBuffVO>(() => new RunTimeBuffVO());
    /// <summary>Field number for the "nLevel" field.</summary>
    public const int NLevelFieldNumber = 1;
    /// <summary>
    /// Zero is the proto3 default, so a zero level is never written. A reader that sees no field 1
    /// leaves the value at zero, which gives the same result.
    /// </summary>
    private int nLevel_;

    /// <summary>Field number for the "nSkillSN" field.</summary>
    public const int NSkillSNFieldNumber = 2;
    private int nSkillSN_;

    /// <summary>Field number for the "fCurTime" field.</summary>
    public const int FCurTimeFieldNumber = 3;
    /// <summary>
    /// Floats use wire type 5, a 32-bit value. Tag 29 is field 3 shifted left by three (24) plus 5,
    /// and the value always takes four bytes after the tag.
    /// </summary>
    private float fCurTime_;

    /// <summary>Field number for the "nCurAttackNum" field.</summary>
    public const int NCurAttackNumFieldNumber = 4;
    private int nCurAttackNum_;

    /// <summary>Field number for the "fCurValue" field.</summary>
    public const int FCurValueFieldNumber = 5;
    private float fCurValue_;

    /// <summary>Field number for the "nBuffSN" field.</summary>
    public const int NBuffSNFieldNumber = 6;
    private int nBuffSN_;

    /// <summary>
    /// ParseFrom-style calls on this parser create an instance through the lambda above and then
    /// fill it with MergeFrom.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RunTimeBuffVO> Parser { get { return _parser; } }

    /// <summary>
    /// The setter stores any int without checks. A negative level still round-trips, but as a
    /// varint it takes ten bytes on the wire.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NLevel {
      get { return nLevel_; }
      set {
        nLevel_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NSkillSN {
      get { return nSkillSN_; }
      set {
        nSkillSN_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float FCurTime {
      get { return fCurTime_; }
      set {
        fCurTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NCurAttackNum {
      get { return nCurAttackNum_; }
      set {
        nCurAttackNum_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float FCurValue {
      get { return fCurValue_; }
      set {
        fCurValue_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NBuffSN {
      get { return nBuffSN_; }
      set {
        nBuffSN_ = value;
      }
    }

    /// <summary>
    /// Each tag byte is (field number &lt;&lt; 3) | wire type. For example, 8 is field 1 as a
    /// varint, 16 is field 2 and 48 is field 6. Fields are written in number order, and all six
    /// numbers are below 16, so every tag fits in one byte.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Example: NLevel = 300 writes tag 8 and then the varint bytes 0xAC 0x02, three bytes in
      // all. NLevel = 0 writes nothing.
      if (NLevel != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NLevel);
      }
      if (NSkillSN != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(NSkillSN);
      }
      // -0.0f compares equal to 0F, so it is skipped and reads back as +0. NaN compares unequal to
      // 0F, so it is written.
      if (FCurTime != 0F) {
        output.WriteRawTag(29);
        output.WriteFloat(FCurTime);
      }
      if (NCurAttackNum != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(NCurAttackNum);
      }
      if (FCurValue != 0F) {
        // Tag 45 is field 5 (40) plus wire type 5, the same 32-bit float layout as FCurTime.
        output.WriteRawTag(45);
        output.WriteFloat(FCurValue);
      }
      if (NBuffSN != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(NBuffSN);
      }
    }

    /// <summary>
    /// Must count the same bytes WriteTo produces. When this message is nested in another, the
    /// outer codec writes this size as a length prefix, and a wrong count would shift every later
    /// read in the outer stream.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (NLevel != 0) {
        // The leading 1 is the single tag byte. NLevel = 300 adds 1 + 2 = 3, and NLevel = -1 adds
        // 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NLevel);
      }
      if (NSkillSN != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NSkillSN);
      }
      if (FCurTime != 0F) {
        // Tag byte plus a four-byte float, whatever the value.
        size += 1 + 4;
      }
      if (NCurAttackNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NCurAttackNum);
      }
      if (FCurValue != 0F) {
        size += 1 + 4;
      }
      if (NBuffSN != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NBuffSN);
      }
      return size;
    }

    /// <summary>
    /// Reads until ReadTag returns 0 at end of input. If a field number arrives with an unexpected
    /// wire type, the tag differs (field 1 as a 32-bit value is tag 13), so it falls to default and
    /// is skipped. If a scalar tag repeats, the last value wins.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Discards a field this class does not know, using the wire type held in the last tag.
            // Senders with extra fields can still be read, but their extra data is dropped.
            input.SkipLastField();
            break;
          case 8: {
            // Writes through the property. Merging into an instance that already holds values
            // keeps every field that the input does not carry.
            NLevel = input.ReadInt32();
            break;
          }
          case 16: {
            NSkillSN = input.ReadInt32();
            break;
          }
          case 29: {
            FCurTime = input.ReadFloat();
            break;
          }
          case 32: {
            NCurAttackNum = input.ReadInt32();
            break;
          }
          case 45: {
            FCurValue = input.ReadFloat();
            break;
          }
          case 48: {
            NBuffSN = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 更新冒险挑战信息Vo
  /// </summary>
  public sealed class SaveRunTimeChallengDataVO : pb::IMessage {
    /// <summary>
    /// Static parser; each parse starts from a fresh instance with Id 0 and RunTimeFinish false.
    /// </summary>
    private static readonly pb::MessageParser<SaveRunTimeChallengDataVO> _parser = new pb::MessageParser<SaveRunTimeChallengDataVO>(() => new SaveRunTimeChallengDataVO());
    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private int id_;

    /// <summary>Field number for the "RunTimeFinish" field.</summary>
    public const int RunTimeFinishFieldNumber = 2;
    /// <summary>
    /// The default is false, so an unfinished flag is never sent and reads back as false.
    /// </summary>
    private bool runTimeFinish_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SaveRunTimeChallengDataVO> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool RunTimeFinish {
      get { return runTimeFinish_; }
      set {
        runTimeFinish_ = value;
      }
    }

    /// <summary>
    /// Writes field 1 as a varint under tag 8, then field 2 as a varint bool under tag 16. An
    /// instance with both fields at default serializes to zero bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      // Only true is written: tag 16 followed by the single byte 1. That gives the 1 + 1 counted
      // in CalculateSize.
      if (RunTimeFinish != false) {
        output.WriteRawTag(16);
        output.WriteBool(RunTimeFinish);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // Id 70 gives 1 + 1 = 2. Id 200 needs a two-byte varint, giving 3. With RunTimeFinish true
        // the total is 5.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (RunTimeFinish != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// ReadBool treats any nonzero varint as true, so a sender writing 2 still sets RunTimeFinish.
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
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            RunTimeFinish = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 冒险掌握技能数据
  /// </summary>
  public sealed class RunTimeSkillVO : pb::IMessage {
    /// <summary>
    /// Static parser. Nested RunTimeTalentVO elements are built through RunTimeTalentVO.Parser by
    /// the codec below.
    /// </summary>
    private static readonly pb::MessageParser<RunTimeSkillVO> _parser = new pb::MessageParser<RunTimeSkillVO>(() => new RunTimeSkillVO());
    /// <summary>Field number for the "nSkillSN" field.</summary>
    public const int NSkillSNFieldNumber = 1;
    /// <summary>
    /// Field 1 as a varint (tag 8). Zero is left out of the output.
    /// </summary>
    private int nSkillSN_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RunTimeSkillVO> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NSkillSN {
      get { return nSkillSN_; }
      set {
        nSkillSN_ = value;
      }
    }

    /// <summary>Field number for the "ltNewBuffSN" field.</summary>
    public const int LtNewBuffSNFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 (16) plus wire type 2, length-delimited. The codec writes each element as
    /// its own tag, varint length and message bytes, and decodes elements through
    /// RunTimeTalentVO.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.RunTimeTalentVO> _repeated_ltNewBuffSN_codec
        = pb::FieldCodec.ForMessage(18, global::Proto.HotFix.RunTimeTalentVO.Parser);
    /// <summary>
    /// Owned by this instance, readonly and never null. There is no setter, so callers add or clear
    /// elements on the list itself.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.RunTimeTalentVO> ltNewBuffSN_ = new pbc::RepeatedField<global::Proto.HotFix.RunTimeTalentVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.RunTimeTalentVO> LtNewBuffSN {
      get { return ltNewBuffSN_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (NSkillSN != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NSkillSN);
      }
      // An empty list writes nothing. Otherwise elements follow field 1 in list order, one tag 18
      // per element.
      ltNewBuffSN_.WriteTo(output, _repeated_ltNewBuffSN_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (NSkillSN != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NSkillSN);
      }
      // Example: NSkillSN 1001 adds 1 + 2 = 3. One talent with NTalent 5 and NStep 2 has an inner
      // size of 4 and costs 1 tag + 1 length + 4 = 6, so the total is 9.
      size += ltNewBuffSN_.CalculateSize(_repeated_ltNewBuffSN_codec);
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
            NSkillSN = input.ReadInt32();
            break;
          }
          case 18: {
            // Each tag 18 appends one element. Merging two inputs therefore joins their lists,
            // unlike the scalar field, which is overwritten.
            ltNewBuffSN_.AddEntriesFrom(input, _repeated_ltNewBuffSN_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 冒险天赋
  /// </summary>
  public sealed class RunTimeTalentVO : pb::IMessage {
    /// <summary>
    /// Static parser, also used by RunTimeSkillVO's codec to decode each nested talent.
    /// </summary>
    private static readonly pb::MessageParser<RunTimeTalentVO> _parser = new pb::MessageParser<RunTimeTalentVO>(() => new RunTimeTalentVO());
    /// <summary>Field number for the "nTalent" field.</summary>
    public const int NTalentFieldNumber = 1;
    private int nTalent_;

    /// <summary>Field number for the "nStep" field.</summary>
    public const int NStepFieldNumber = 2;
    /// <summary>
    /// Field 2 varint. A zero step is not written and reads back as zero.
    /// </summary>
    private int nStep_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RunTimeTalentVO> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NTalent {
      get { return nTalent_; }
      set {
        nTalent_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NStep {
      get { return nStep_; }
      set {
        nStep_ = value;
      }
    }

    /// <summary>
    /// Two varint fields under tags 8 and 16. An all-zero talent writes nothing, yet inside
    /// RunTimeSkillVO it still appears as an element with length 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (NTalent != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(NTalent);
      }
      if (NStep != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(NStep);
      }
    }

    /// <summary>
    /// NTalent 5 and NStep 2 give 2 + 2 = 4. This value becomes the length prefix when the talent
    /// is nested.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (NTalent != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NTalent);
      }
      if (NStep != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NStep);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // A zero-length nested talent ends at once here, leaving both fields at zero.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            NTalent = input.ReadInt32();
            break;
          }
          case 16: {
            NStep = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries two int fields and a repeated FloatKeyValueVO list as field 3. The list is declared
  /// before the properties, but the wire order still follows field numbers 1, 2, 3.
  /// </summary>
  public sealed class RunTimeSummonVO : pb::IMessage {
    private static readonly pb::MessageParser<RunTimeSummonVO> _parser = new pb::MessageParser<RunTimeSummonVO>(() => new RunTimeSummonVO());
    /// <summary>Field number for the "skillSN" field.</summary>
    public const int SkillSNFieldNumber = 1;
    private int skillSN_;

    /// <summary>Field number for the "sn" field.</summary>
    public const int SnFieldNumber = 2;
    private int sn_;

    /// <summary>Field number for the "baseAttribute" field.</summary>
    public const int BaseAttributeFieldNumber = 3;
    /// <summary>
    /// Tag 26 is field 3 (24) plus wire type 2, length-delimited. Each element is decoded through
    /// FloatKeyValueVO.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.FloatKeyValueVO> _repeated_baseAttribute_codec
        = pb::FieldCodec.ForMessage(26, global::Proto.HotFix.FloatKeyValueVO.Parser);
    /// <summary>
    /// Readonly and never null. Callers fill it in place, because the property has no setter.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.FloatKeyValueVO> baseAttribute_ = new pbc::RepeatedField<global::Proto.HotFix.FloatKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.FloatKeyValueVO> BaseAttribute {
      get { return baseAttribute_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RunTimeSummonVO> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SkillSN {
      get { return skillSN_; }
      set {
        skillSN_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sn {
      get { return sn_; }
      set {
        sn_ = value;
      }
    }

    /// <summary>
    /// Writes SkillSN under tag 8, then Sn under tag 16, each only when nonzero, then every list
    /// element under tag 26.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (SkillSN != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(SkillSN);
      }
      if (Sn != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Sn);
      }
      baseAttribute_.WriteTo(output, _repeated_baseAttribute_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Mirrors WriteTo. SkillSN 3 and Sn 7 with an empty list give 2 + 2 = 4.
      int size = 0;
      if (SkillSN != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillSN);
      }
      if (Sn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
      }
      size += baseAttribute_.CalculateSize(_repeated_baseAttribute_codec);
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
            SkillSN = input.ReadInt32();
            break;
          }
          case 16: {
            Sn = input.ReadInt32();
            break;
          }
          // Each tag 26 appends one FloatKeyValueVO, in arrival order.
          case 26: {
            baseAttribute_.AddEntriesFrom(input, _repeated_baseAttribute_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 战斗结果
  /// </summary>
  public sealed class FightResultVO : pb::IMessage {
    /// <summary>
    /// Static parser; each parse starts with three empty lists and zero scalars.
    /// </summary>
    private static readonly pb::MessageParser<FightResultVO> _parser = new pb::MessageParser<FightResultVO>(() => new FightResultVO());
    /// <summary>Field number for the "RewardVO" field.</summary>
    public const int RewardVOFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 (8) plus wire type 2. Each reward is length-prefixed and decoded through
    /// RewardVO.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.RewardVO> _repeated_rewardVO_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.RewardVO.Parser);
    /// <summary>
    /// Readonly list, so callers add rewards to it directly. It is written first, ahead of the
    /// scalar fields.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.RewardVO> rewardVO_ = new pbc::RepeatedField<global::Proto.HotFix.RewardVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.RewardVO> RewardVO {
      get { return rewardVO_; }
    }

    /// <summary>Field number for the "Victory" field.</summary>
    public const int VictoryFieldNumber = 2;
    /// <summary>
    /// Field 2 as a varint bool, written only when true.
    /// </summary>
    private bool victory_;

    /// <summary>Field number for the "Time" field.</summary>
    public const int TimeFieldNumber = 3;
    /// <summary>
    /// Field 3 varint under tag 24. Zero is not sent.
    /// </summary>
    private int time_;

    /// <summary>Field number for the "SkillUse" field.</summary>
    public const int SkillUseFieldNumber = 4;
    /// <summary>
    /// Tag 34 is field 4 (32) plus wire type 2. Elements are IntKeyValueVO decoded through its
    /// parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_skillUse_codec
        = pb::FieldCodec.ForMessage(34, global::Proto.HotFix.IntKeyValueVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> skillUse_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> SkillUse {
      get { return skillUse_; }
    }

    /// <summary>Field number for the "KillMonster" field.</summary>
    public const int KillMonsterFieldNumber = 5;
    /// <summary>
    /// Tag 42 is field 5 (40) plus wire type 2, using the same element type as SkillUse.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_killMonster_codec
        = pb::FieldCodec.ForMessage(42, global::Proto.HotFix.IntKeyValueVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> killMonster_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> KillMonster {
      get { return killMonster_; }
    }

    /// <summary>Field number for the "HeroId" field.</summary>
    public const int HeroIdFieldNumber = 6;
    /// <summary>
    /// Field 6 varint under tag 48, written last.
    /// </summary>
    private int heroId_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FightResultVO> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Victory {
      get { return victory_; }
      set {
        victory_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HeroId {
      get { return heroId_; }
      set {
        heroId_ = value;
      }
    }

    /// <summary>
    /// Follows field-number order, so lists and scalars interleave: field 1 list, 2, 3, field 4
    /// list, field 5 list, 6.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      rewardVO_.WriteTo(output, _repeated_rewardVO_codec);
      if (Victory != false) {
        output.WriteRawTag(16);
        output.WriteBool(Victory);
      }
      if (Time != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Time);
      }
      skillUse_.WriteTo(output, _repeated_skillUse_codec);
      killMonster_.WriteTo(output, _repeated_killMonster_codec);
      if (HeroId != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(HeroId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Example: Victory true, Time 90 and HeroId 0 with empty lists give (1 + 1) + (1 + 1) = 4
      // bytes.
      size += rewardVO_.CalculateSize(_repeated_rewardVO_codec);
      if (Victory != false) {
        size += 1 + 1;
      }
      if (Time != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Time);
      }
      size += skillUse_.CalculateSize(_repeated_skillUse_codec);
      size += killMonster_.CalculateSize(_repeated_killMonster_codec);
      if (HeroId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HeroId);
      }
      return size;
    }

    /// <summary>
    /// Elements of a repeated field may arrive separated by other fields. Each case appends in
    /// arrival order, while scalars take the last value seen.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            rewardVO_.AddEntriesFrom(input, _repeated_rewardVO_codec);
            break;
          }
          case 16: {
            Victory = input.ReadBool();
            break;
          }
          case 24: {
            Time = input.ReadInt32();
            break;
          }
          case 34: {
            skillUse_.AddEntriesFrom(input, _repeated_skillUse_codec);
            break;
          }
          case 42: {
            killMonster_.AddEntriesFrom(input, _repeated_killMonster_codec);
            break;
          }
          case 48: {
            HeroId = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 单局数据上传
  /// </summary>
  public sealed class FightUploadReward_C2S : pb::IMessage {
    /// <summary>
    /// Static parser for this upload message.
    /// </summary>
    private static readonly pb::MessageParser<FightUploadReward_C2S> _parser = new pb::MessageParser<FightUploadReward_C2S>(() => new FightUploadReward_C2S());
    /// <summary>Field number for the "ItemInfoData" field.</summary>
    public const int ItemInfoDataFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 (8) plus wire type 2. Each item entry is a length-prefixed IntKeyValueVO.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_itemInfoData_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.IntKeyValueVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> itemInfoData_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> ItemInfoData {
      get { return itemInfoData_; }
    }

    /// <summary>Field number for the "SkillInfoData" field.</summary>
    public const int SkillInfoDataFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 (16) plus wire type 2, the same element type as ItemInfoData.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_skillInfoData_codec
        = pb::FieldCodec.ForMessage(18, global::Proto.HotFix.IntKeyValueVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> skillInfoData_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> SkillInfoData {
      get { return skillInfoData_; }
    }

    /// <summary>Field number for the "bVictory" field.</summary>
    public const int BVictoryFieldNumber = 3;
    /// <summary>
    /// Field 3 varint bool under tag 24, sent only when true.
    /// </summary>
    private bool bVictory_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FightUploadReward_C2S> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BVictory {
      get { return bVictory_; }
      set {
        bVictory_ = value;
      }
    }

    /// <summary>
    /// Writes both lists in order, then the flag. A defeat with empty lists serializes to zero
    /// bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      itemInfoData_.WriteTo(output, _repeated_itemInfoData_codec);
      skillInfoData_.WriteTo(output, _repeated_skillInfoData_codec);
      if (BVictory != false) {
        output.WriteRawTag(24);
        output.WriteBool(BVictory);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each list element counts 1 tag byte, a varint length and the element's own size, followed
      // by 2 bytes when BVictory is true.
      int size = 0;
      size += itemInfoData_.CalculateSize(_repeated_itemInfoData_codec);
      size += skillInfoData_.CalculateSize(_repeated_skillInfoData_codec);
      if (BVictory != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// List tags append elements, and the flag takes its last value. Other tags are skipped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            itemInfoData_.AddEntriesFrom(input, _repeated_itemInfoData_codec);
            break;
          }
          case 18: {
            skillInfoData_.AddEntriesFrom(input, _repeated_skillInfoData_codec);
            break;
          }
          case 24: {
            BVictory = input.ReadBool();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 单局数据上传
  /// </summary>
  public sealed class FightUploadReward_S2C : pb::IMessage {
    /// <summary>
    /// Static parser. Field numbers, tags and wire types match FightUploadReward_C2S, so bytes
    /// written by either class parse into the other.
    /// </summary>
    private static readonly pb::MessageParser<FightUploadReward_S2C> _parser = new pb::MessageParser<FightUploadReward_S2C>(() => new FightUploadReward_S2C());
    /// <summary>Field number for the "ItemInfoData" field.</summary>
    public const int ItemInfoDataFieldNumber = 1;
    /// <summary>
    /// Tag 10, field 1 length-delimited, with IntKeyValueVO elements.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_itemInfoData_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.IntKeyValueVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> itemInfoData_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> ItemInfoData {
      get { return itemInfoData_; }
    }

    /// <summary>Field number for the "SkillInfoData" field.</summary>
    public const int SkillInfoDataFieldNumber = 2;
    /// <summary>
    /// Tag 18, field 2 length-delimited, with IntKeyValueVO elements.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_skillInfoData_codec
        = pb::FieldCodec.ForMessage(18, global::Proto.HotFix.IntKeyValueVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> skillInfoData_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> SkillInfoData {
      get { return skillInfoData_; }
    }

    /// <summary>Field number for the "bVictory" field.</summary>
    public const int BVictoryFieldNumber = 3;
    private bool bVictory_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FightUploadReward_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool BVictory {
      get { return bVictory_; }
      set {
        bVictory_ = value;
      }
    }

    /// <summary>
    /// Same layout as the upload request: item list, skill list, then tag 24 with the flag when
    /// true.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      itemInfoData_.WriteTo(output, _repeated_itemInfoData_codec);
      skillInfoData_.WriteTo(output, _repeated_skillInfoData_codec);
      if (BVictory != false) {
        output.WriteRawTag(24);
        output.WriteBool(BVictory);
      }
    }

    /// <summary>
    /// Mirrors WriteTo. With two one-byte-sized entries in ItemInfoData and victory, the total is 2
    /// × (1 + 1 + 1) + 2 = 8.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += itemInfoData_.CalculateSize(_repeated_itemInfoData_codec);
      size += skillInfoData_.CalculateSize(_repeated_skillInfoData_codec);
      if (BVictory != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// Reads until end of input, appending list elements and overwriting the flag.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            itemInfoData_.AddEntriesFrom(input, _repeated_itemInfoData_codec);
            break;
          }
          case 18: {
            skillInfoData_.AddEntriesFrom(input, _repeated_skillInfoData_codec);
            break;
          }
          case 24: {
            BVictory = input.ReadBool();
            break;
          }
        }
      }
    }
  }
  #endregion
}

#endregion Designer generated code

#pragma warning disable 168, 219, 414, 1591
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
namespace Proto.HotFix {
  #region Messages
  /// <summary>
  /// One skill group: an int GroupId (field 1) plus a list of ints in PlaceSkill (field 2).
  /// PlayerInitSkillInfo_S2C.Group embeds it through tag 18.
  /// </summary>
  public sealed class SkillGroupVO : pb::IMessage {
    /// <summary>
    /// One parser instance is shared by every caller; its factory builds a fresh SkillGroupVO for
    /// each parse, so parsing never touches an existing object.
    /// </summary>
    private static readonly pb::MessageParser<SkillGroupVO> _parser = new pb::MessageParser<SkillGroupVO>(() => new SkillGroupVO());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillGroupVO> Parser { get { return _parser; } }

    /// <summary>
    /// Field numbers combine with the wire type as (number &lt;&lt; 3) | type to form tags: field 1
    /// with varint type 0 gives tag 8, which WriteTo and MergeFrom use as a literal.
    /// </summary>
    public const int GroupIdFieldNumber = 1;
    private int groupId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GroupId {
      get { return groupId_; }
      // No validation: negative values are accepted and, as int32 varints, cost 10 bytes on the
      // wire.
      set {
        groupId_ = value;
      }
    }

    public const int PlaceSkillFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 with wire type 2 (length-delimited), so the whole list is written packed,
    /// as one length-prefixed block of varints.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_placeSkill_codec
        = pb::FieldCodec.ForInt32(18);
    /// <summary>
    /// Read-only reference: callers change the contents through Add, Clear and similar methods and
    /// never swap the list, which lets MergeFrom append into it.
    /// </summary>
    private readonly pbc::RepeatedField<int> placeSkill_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> PlaceSkill {
      get { return placeSkill_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A zero GroupId is left out, so a receiver cannot tell 0 from an unset value; both read
      // back as 0.
      if (GroupId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(GroupId);
      }
      // An empty list writes nothing. Otherwise one tag, one length and then every element, zeros
      // included.
      placeSkill_.WriteTo(output, _repeated_placeSkill_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (GroupId != 0) {
        // The leading 1 is the one-byte tag. Example: GroupId 5 gives 1 + 1 = 2 bytes; 300 gives 1
        // + 2 = 3; any negative value gives 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GroupId);
      }
      // Packed size is tag + length varint + payload. Example: {1, 300} gives 1 + 1 + (1 + 2) = 5
      // bytes.
      size += placeSkill_.CalculateSize(_repeated_placeSkill_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Fields may arrive in any
      // order and may repeat.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped over and their data is discarded, because this class has
            // nowhere to keep them.
            input.SkipLastField();
            break;
          case 8: {
            GroupId = input.ReadInt32();
            break;
          }
          // Tag 18 is the packed form and tag 16 (field 2, varint) is one unpacked element.
          // Accepting both lets either encoding be read. Entries are appended, so merging twice
          // doubles the list.
          case 18:
          case 16: {
            placeSkill_.AddEntriesFrom(input, _repeated_placeSkill_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// State of one skill: six scalar fields (Sn, Lv, Num, BreakLv, SoltNum, New) and a list of
  /// SubTalentDataVO messages in field 7. Every message below that carries skill data nests this
  /// type.
  /// </summary>
  public sealed class SkillInfoVO : pb::IMessage {
    private static readonly pb::MessageParser<SkillInfoVO> _parser = new pb::MessageParser<SkillInfoVO>(() => new SkillInfoVO());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillInfoVO> Parser { get { return _parser; } }

    public const int SnFieldNumber = 1;
    private int sn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sn {
      get { return sn_; }
      set {
        sn_ = value;
      }
    }

    public const int LvFieldNumber = 2;
    private int lv_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Lv {
      get { return lv_; }
      set {
        lv_ = value;
      }
    }

    public const int NumFieldNumber = 3;
    private int num_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Num {
      get { return num_; }
      set {
        num_ = value;
      }
    }

    public const int BreakLvFieldNumber = 4;
    private int breakLv_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BreakLv {
      get { return breakLv_; }
      set {
        breakLv_ = value;
      }
    }

    public const int SoltNumFieldNumber = 5;
    private int soltNum_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SoltNum {
      get { return soltNum_; }
      set {
        soltNum_ = value;
      }
    }

    public const int NewFieldNumber = 6;
    private bool new_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool New {
      get { return new_; }
      set {
        new_ = value;
      }
    }

    public const int TalentDataFieldNumber = 7;
    /// <summary>
    /// Tag 58 is field 7, length-delimited. Message lists are never packed, so each element is
    /// written with its own tag and length.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.SubTalentDataVO> _repeated_talentData_codec
        = pb::FieldCodec.ForMessage(58, global::Proto.HotFix.SubTalentDataVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.SubTalentDataVO> talentData_ = new pbc::RepeatedField<global::Proto.HotFix.SubTalentDataVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.SubTalentDataVO> TalentData {
      get { return talentData_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order, each only when it is non-zero.
      if (Sn != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Sn);
      }
      if (Lv != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Lv);
      }
      if (Num != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Num);
      }
      if (BreakLv != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(BreakLv);
      }
      if (SoltNum != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(SoltNum);
      }
      if (New != false) {
        // Tag 48 is field 6 as a varint; only true is written, as the single byte 1.
        output.WriteRawTag(48);
        output.WriteBool(New);
      }
      talentData_.WriteTo(output, _repeated_talentData_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Sn != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sn);
      }
      if (Lv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
      }
      if (Num != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Num);
      }
      if (BreakLv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BreakLv);
      }
      if (SoltNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SoltNum);
      }
      if (New != false) {
        // A bool always costs one tag byte plus one value byte.
        size += 1 + 1;
      }
      // Each element adds 1 tag byte, its length prefix and its own size. An element whose fields
      // are all default still costs 2 bytes.
      size += talentData_.CalculateSize(_repeated_talentData_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Every tag value this switch matches is a field number combined with its expected wire
      // type. A known field number arriving with a different wire type falls to the default branch
      // and is skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // If a scalar tag appears more than once, the last value wins, overwriting whatever
            // the object held before the merge.
            Sn = input.ReadInt32();
            break;
          }
          case 16: {
            Lv = input.ReadInt32();
            break;
          }
          case 24: {
            Num = input.ReadInt32();
            break;
          }
          case 32: {
            BreakLv = input.ReadInt32();
            break;
          }
          case 40: {
            SoltNum = input.ReadInt32();
            break;
          }
          case 48: {
            New = input.ReadBool();
            break;
          }
          case 58: {
            // Each occurrence of tag 58 parses one SubTalentDataVO and appends it, so existing
            // entries are kept rather than replaced.
            talentData_.AddEntriesFrom(input, _repeated_talentData_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

  #region Messages
  /// <summary>
  /// A full skill snapshot: a list of SkillInfoVO (field 1), a list of SkillGroupVO (field 2), the
  /// int CurrGroup (field 3) and a packed int list UnLockSkill (field 4).
  /// </summary>
  public sealed class PlayerInitSkillInfo_S2C : pb::IMessage {
    private static readonly pb::MessageParser<PlayerInitSkillInfo_S2C> _parser = new pb::MessageParser<PlayerInitSkillInfo_S2C>(() => new PlayerInitSkillInfo_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerInitSkillInfo_S2C> Parser { get { return _parser; } }

    public const int SkillInfoDataFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1, length-delimited. Each SkillInfoVO goes out as tag, length, then that
    /// message's own bytes.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.SkillInfoVO> _repeated_skillInfoData_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.SkillInfoVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO> skillInfoData_ = new pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO> SkillInfoData {
      get { return skillInfoData_; }
    }

    public const int GroupFieldNumber = 2;
    private static readonly pb::FieldCodec<global::Proto.HotFix.SkillGroupVO> _repeated_group_codec
        = pb::FieldCodec.ForMessage(18, global::Proto.HotFix.SkillGroupVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.SkillGroupVO> group_ = new pbc::RepeatedField<global::Proto.HotFix.SkillGroupVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.SkillGroupVO> Group {
      get { return group_; }
    }

    public const int CurrGroupFieldNumber = 3;
    private int currGroup_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurrGroup {
      get { return currGroup_; }
      set {
        currGroup_ = value;
      }
    }

    public const int UnLockSkillFieldNumber = 4;
    private static readonly pb::FieldCodec<int> _repeated_unLockSkill_codec
        = pb::FieldCodec.ForInt32(34);
    private readonly pbc::RepeatedField<int> unLockSkill_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> UnLockSkill {
      get { return unLockSkill_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // The two lists are written before CurrGroup to keep field order 1, 2, 3, 4. Readers accept
      // any order, but CalculateSize must count the same fields.
      skillInfoData_.WriteTo(output, _repeated_skillInfoData_codec);
      group_.WriteTo(output, _repeated_group_codec);
      if (CurrGroup != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(CurrGroup);
      }
      // Tag 34 (field 4, length-delimited) makes UnLockSkill packed, like PlaceSkill in
      // SkillGroupVO.
      unLockSkill_.WriteTo(output, _repeated_unLockSkill_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // CalculateSize mirrors WriteTo term by term. Adding a field to one method and not the other
      // makes the length prefixes of enclosing messages wrong.
      size += skillInfoData_.CalculateSize(_repeated_skillInfoData_codec);
      size += group_.CalculateSize(_repeated_group_codec);
      if (CurrGroup != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurrGroup);
      }
      size += unLockSkill_.CalculateSize(_repeated_unLockSkill_codec);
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
            skillInfoData_.AddEntriesFrom(input, _repeated_skillInfoData_codec);
            break;
          }
          case 18: {
            group_.AddEntriesFrom(input, _repeated_group_codec);
            break;
          }
          case 24: {
            CurrGroup = input.ReadInt32();
            break;
          }
          // 34 reads a packed block and 32 reads a single unpacked varint. Both append to
          // UnLockSkill.
          case 34:
          case 32: {
            unLockSkill_.AddEntriesFrom(input, _repeated_unLockSkill_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

  #region Messages
  /// <summary>
  /// Carries only a list of SkillInfoVO in field 1, with the same tag 10 layout as field 1 of
  /// PlayerInitSkillInfo_S2C. Bytes of either can therefore be parsed as the other, with fields 2
  /// to 4 skipped.
  /// </summary>
  public sealed class SkillUpdate_S2C : pb::IMessage {
    private static readonly pb::MessageParser<SkillUpdate_S2C> _parser = new pb::MessageParser<SkillUpdate_S2C>(() => new SkillUpdate_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillUpdate_S2C> Parser { get { return _parser; } }

    public const int SkillInfoDataFieldNumber = 1;
    private static readonly pb::FieldCodec<global::Proto.HotFix.SkillInfoVO> _repeated_skillInfoData_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.HotFix.SkillInfoVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO> skillInfoData_ = new pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.SkillInfoVO> SkillInfoData {
      get { return skillInfoData_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // With an empty list the message encodes to zero bytes.
      skillInfoData_.WriteTo(output, _repeated_skillInfoData_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Example: one SkillInfoVO with only Sn = 1 gives 2 inner bytes, so the total is 1 tag + 1
      // length + 2 = 4.
      size += skillInfoData_.CalculateSize(_repeated_skillInfoData_codec);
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
            skillInfoData_.AddEntriesFrom(input, _repeated_skillInfoData_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

  #region Messages
  /// <summary>
  /// Request with a single int Sn in field 1. Its encoding is byte-for-byte the same as
  /// SkillBreakLvUp_C2S, so the bytes alone do not say which request was sent.
  /// </summary>
  public sealed class SkillLvUp_C2S : pb::IMessage {
    private static readonly pb::MessageParser<SkillLvUp_C2S> _parser = new pb::MessageParser<SkillLvUp_C2S>(() => new SkillLvUp_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillLvUp_C2S> Parser { get { return _parser; } }

    public const int SnFieldNumber = 1;
    private int sn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sn {
      get { return sn_; }
      set {
        sn_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // With Sn at 0 nothing is written, and the whole message is zero bytes long.
      if (Sn != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Sn);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Sn != 0) {
        // Example: Sn = 1001 costs a 1-byte tag plus a 2-byte varint, 3 bytes in total.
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
            // A value too large for int32 on the wire is truncated to its low 32 bits by
            // ReadInt32, as with any int32 field.
            Sn = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Response holding one SkillInfoVO in field 1. A null Info means the field is absent.
  /// </summary>
  public sealed class SkillLvUp_S2C : pb::IMessage {
    private static readonly pb::MessageParser<SkillLvUp_S2C> _parser = new pb::MessageParser<SkillLvUp_S2C>(() => new SkillLvUp_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillLvUp_S2C> Parser { get { return _parser; } }

    public const int InfoFieldNumber = 1;
    /// <summary>
    /// This type holds a reference to a single SkillInfoVO, not a list, unlike the list fields
    /// elsewhere in this file.
    /// </summary>
    private global::Proto.HotFix.SkillInfoVO info_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.SkillInfoVO Info {
      get { return info_; }
      // Assigning null clears the field, and WriteTo then omits it. The setter stores the given
      // instance itself, so later changes to it show up here.
      set {
        info_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Presence is judged by the reference, not the contents. A non-null SkillInfoVO with all
      // defaults is still written, as tag 10 plus a zero length byte.
      if (info_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Info);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (info_ != null) {
        // ComputeMessageSize counts the length prefix plus the inner size. Example: Info with Sn =
        // 1 and Lv = 2 has 4 inner bytes, giving 1 + 1 + 4 = 6.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Info);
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
            // The existing instance is reused, so a repeated field 1 merges into it instead of
            // replacing it. If Info was set to a shared object beforehand, that object is
            // modified.
            if (info_ == null) {
              info_ = new global::Proto.HotFix.SkillInfoVO();
            }
            input.ReadMessage(info_);
            break;
          }
        }
      }
    }

  }

  #endregion

  #region Messages
  /// <summary>
  /// Request with a single int Sn in field 1, laid out exactly like SkillLvUp_C2S.
  /// </summary>
  public sealed class SkillBreakLvUp_C2S : pb::IMessage {
    private static readonly pb::MessageParser<SkillBreakLvUp_C2S> _parser = new pb::MessageParser<SkillBreakLvUp_C2S>(() => new SkillBreakLvUp_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillBreakLvUp_C2S> Parser { get { return _parser; } }

    public const int SnFieldNumber = 1;
    private int sn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sn {
      get { return sn_; }
      set {
        sn_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is omitted as with every scalar here, so Sn = 0 sends an empty message.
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

  }

  /// <summary>
  /// Response holding an optional SkillInfoVO (field 1) and a list of RewardVO messages (field 2),
  /// each parsed with RewardVO.Parser.
  /// </summary>
  public sealed class SkillBreakLvUp_S2C : pb::IMessage {
    private static readonly pb::MessageParser<SkillBreakLvUp_S2C> _parser = new pb::MessageParser<SkillBreakLvUp_S2C>(() => new SkillBreakLvUp_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillBreakLvUp_S2C> Parser { get { return _parser; } }

    public const int InfoFieldNumber = 1;
    private global::Proto.HotFix.SkillInfoVO info_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.SkillInfoVO Info {
      get { return info_; }
      set {
        info_ = value;
      }
    }

    public const int RewardFieldNumber = 2;
    private static readonly pb::FieldCodec<global::Proto.HotFix.RewardVO> _repeated_reward_codec
        = pb::FieldCodec.ForMessage(18, global::Proto.HotFix.RewardVO.Parser);
    /// <summary>
    /// A read-only list that MergeFrom appends to. Reusing an instance for a second parse keeps the
    /// earlier rewards.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.RewardVO> reward_ = new pbc::RepeatedField<global::Proto.HotFix.RewardVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.RewardVO> Reward {
      get { return reward_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (info_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Info);
      }
      // Info is written before the rewards to keep field order. Each RewardVO gets its own tag 18
      // and length prefix.
      reward_.WriteTo(output, _repeated_reward_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (info_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Info);
      }
      // The reward total adds, per element, 1 tag byte, a length varint and that RewardVO's own
      // size.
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
          case 10: {
            if (info_ == null) {
              info_ = new global::Proto.HotFix.SkillInfoVO();
            }
            // Nested data is read into info_ in place, with the same merge rule as SkillLvUp_S2C.
            input.ReadMessage(info_);
            break;
          }
          // Tag 18 here is field 2 as a length-delimited message, unlike the packed-int use of 18
          // in SkillGroupVO. Tag meaning depends on the type being parsed.
          case 18: {
            reward_.AddEntriesFrom(input, _repeated_reward_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

  #region Messages
  /// <summary>
  /// Request with an int Group (field 1) and a packed int list PlaceSkill (field 2). Its tags and
  /// layout match SkillGroupVO and SkillSetUse_S2C, so these encodings are interchangeable.
  /// </summary>
  public sealed class SkillSetUse_C2S : pb::IMessage {
    private static readonly pb::MessageParser<SkillSetUse_C2S> _parser = new pb::MessageParser<SkillSetUse_C2S>(() => new SkillSetUse_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillSetUse_C2S> Parser { get { return _parser; } }

    public const int GroupFieldNumber = 1;
    private int group_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Group {
      get { return group_; }
      set {
        group_ = value;
      }
    }

    public const int PlaceSkillFieldNumber = 2;
    private static readonly pb::FieldCodec<int> _repeated_placeSkill_codec
        = pb::FieldCodec.ForInt32(18);
    private readonly pbc::RepeatedField<int> placeSkill_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> PlaceSkill {
      get { return placeSkill_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A Group of 0 is not sent, and the receiver reads it back as 0.
      if (Group != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Group);
      }
      // PlaceSkill keeps element order on the wire, and MergeFrom appends in that same order.
      placeSkill_.WriteTo(output, _repeated_placeSkill_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Group != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Group);
      }
      size += placeSkill_.CalculateSize(_repeated_placeSkill_codec);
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
            Group = input.ReadInt32();
            break;
          }
          // Both packed (18) and unpacked (16) forms of field 2 append to PlaceSkill.
          case 18:
          case 16: {
            placeSkill_.AddEntriesFrom(input, _repeated_placeSkill_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Response with the same two fields and tags as SkillSetUse_C2S: Group in field 1, packed
  /// PlaceSkill in field 2.
  /// </summary>
  public sealed class SkillSetUse_S2C : pb::IMessage {
    private static readonly pb::MessageParser<SkillSetUse_S2C> _parser = new pb::MessageParser<SkillSetUse_S2C>(() => new SkillSetUse_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillSetUse_S2C> Parser { get { return _parser; } }

    public const int GroupFieldNumber = 1;
    private int group_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Group {
      get { return group_; }
      set {
        group_ = value;
      }
    }

    public const int PlaceSkillFieldNumber = 2;
    private static readonly pb::FieldCodec<int> _repeated_placeSkill_codec
        = pb::FieldCodec.ForInt32(18);
    private readonly pbc::RepeatedField<int> placeSkill_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> PlaceSkill {
      get { return placeSkill_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writing follows field order 1 then 2, and skips Group when it is 0.
      if (Group != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Group);
      }
      placeSkill_.WriteTo(output, _repeated_placeSkill_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Group != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Group);
      }
      // Example: Group = 2 and PlaceSkill {3, 4} give (1 + 1) + (1 + 1 + 2) = 6 bytes.
      size += placeSkill_.CalculateSize(_repeated_placeSkill_codec);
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
            Group = input.ReadInt32();
            break;
          }
          // Unpacked elements arriving as tag 16 are accepted alongside the packed block.
          case 18:
          case 16: {
            placeSkill_.AddEntriesFrom(input, _repeated_placeSkill_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

  #region Messages
  /// <summary>
  /// Request with a single int Group in field 1. It encodes the same as SkillGroupSetUse_S2C.
  /// </summary>
  public sealed class SkillGroupSetUse_C2S : pb::IMessage {
    private static readonly pb::MessageParser<SkillGroupSetUse_C2S> _parser = new pb::MessageParser<SkillGroupSetUse_C2S>(() => new SkillGroupSetUse_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillGroupSetUse_C2S> Parser { get { return _parser; } }

    public const int GroupFieldNumber = 1;
    private int group_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Group {
      get { return group_; }
      set {
        group_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Group = 0 produces an empty message.
      if (Group != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Group);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Group != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Group);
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
            // A repeated tag 8 overwrites Group, so only the last value is kept.
            Group = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Response with a single int Group in field 1, mirroring the request.
  /// </summary>
  public sealed class SkillGroupSetUse_S2C : pb::IMessage {
    private static readonly pb::MessageParser<SkillGroupSetUse_S2C> _parser = new pb::MessageParser<SkillGroupSetUse_S2C>(() => new SkillGroupSetUse_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SkillGroupSetUse_S2C> Parser { get { return _parser; } }

    public const int GroupFieldNumber = 1;
    private int group_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Group {
      get { return group_; }
      set {
        group_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A negative Group is written as a 10-byte varint, giving 11 bytes in total.
      if (Group != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Group);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Group != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Group);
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
            // Any unknown tag is skipped, so bytes from a larger message with the same field 1
            // still parse here.
            Group = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#pragma warning restore 168, 219, 414, 1591

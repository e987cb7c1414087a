/*
 * Defines protocol buffer message classes for saving and restoring fight state, plus a small init
 * reply, an empty restart request and a command string message. FightSaveAsg_VO holds the saved
 * state itself. FightSave_C2S and FightSaveRestart_S2C each wrap one FightSaveAsg_VO as a nested
 * field. In every class, CalculateSize, WriteTo and MergeFrom use the same field numbers and wire
 * tags, so a change to one field must be made in all three. Writing skips any field that holds its
 * default value (0, false, null or an empty string). Reading overwrites scalars, appends to lists,
 * merges nested messages and skips unknown tags.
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
  /// Holds a snapshot of fight state in several parts: int and bool scalars, nine repeated lists
  /// and one nested SaveRunTimeChallengDataVO. The repeated lists are readonly and never null, so
  /// callers fill them through their getters instead of assigning new lists.
  /// </summary>
  public sealed class FightSaveAsg_VO : pb::IMessage {
    /// <summary>
    /// A shared static parser that builds a new empty instance for each parse and fills it through
    /// MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<FightSaveAsg_VO> _parser = new pb::MessageParser<FightSaveAsg_VO>(() => new FightSaveAsg_VO());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FightSaveAsg_VO> Parser { get { return _parser; } }

    /// <summary>
    /// Field 4 uses tag 34, which is (4 &lt;&lt; 3) | 2, the length-delimited wire type. Its ints
    /// are therefore written packed: one tag, one length, then all the varints back to back. For
    /// example, entries 1 and 2 are written as the bytes 34, 2, 1, 2.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_spBuff_codec
        = pb::FieldCodec.ForInt32(34);
    /// <summary>
    /// Is created once with the instance and never replaced, so MergeFrom appends into this same
    /// list.
    /// </summary>
    private readonly pbc::RepeatedField<int> spBuff_ = new pbc::RepeatedField<int>();

    /// <summary>
    /// Each field number fixes the wire tag used in WriteTo and MergeFrom: the number shifted left
    /// by three, with the wire type in the low three bits. For example, field 1 with varint type 0
    /// gives tag 8.
    /// </summary>
    public const int SceneTypeFieldNumber = 1;
    /// <summary>
    /// Zero means absent here. A SceneType of 0 is never written, so a reader cannot tell it apart
    /// from a field that was never set.
    /// </summary>
    private int sceneType_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SceneType {
      get { return sceneType_; }
      set {
        sceneType_ = value;
      }
    }

    public const int SceneSNFieldNumber = 2;
    private int sceneSN_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SceneSN {
      get { return sceneSN_; }
      set {
        sceneSN_ = value;
      }
    }

    public const int CurCopeSceneIndexFieldNumber = 3;
    private int curCopeSceneIndex_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurCopeSceneIndex {
      get { return curCopeSceneIndex_; }
      set {
        curCopeSceneIndex_ = value;
      }
    }

    /// <summary>
    /// There is no setter, so the list cannot be reassigned. Change its contents with Add or Clear;
    /// MergeFrom also appends into this same instance.
    /// </summary>
    public const int SpBuffFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SpBuff {
      get { return spBuff_; }
    }

    public const int BuffFieldNumber = 5;
    /// <summary>
    /// Tag 42 is (5 &lt;&lt; 3) | 2. Each RunTimeBuffVO is written as its own tag followed by a
    /// length-prefixed body, not packed, and is read back through RunTimeBuffVO.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.RunTimeBuffVO> _repeated_buff_codec
        = pb::FieldCodec.ForMessage(42, global::Proto.HotFix.RunTimeBuffVO.Parser);
    /// <summary>
    /// Starts empty. WriteTo and CalculateSize add nothing for it until it holds entries.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.HotFix.RunTimeBuffVO> buff_ = new pbc::RepeatedField<global::Proto.HotFix.RunTimeBuffVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.RunTimeBuffVO> Buff {
      get { return buff_; }
    }

    public const int SkillFieldNumber = 6;
    private static readonly pb::FieldCodec<global::Proto.HotFix.RunTimeSkillVO> _repeated_skill_codec
        = pb::FieldCodec.ForMessage(50, global::Proto.HotFix.RunTimeSkillVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.RunTimeSkillVO> skill_ = new pbc::RepeatedField<global::Proto.HotFix.RunTimeSkillVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.RunTimeSkillVO> Skill {
      get { return skill_; }
    }

    public const int BaseAttributeFieldNumber = 7;
    private static readonly pb::FieldCodec<global::Proto.HotFix.FloatKeyValueVO> _repeated_baseAttribute_codec
        = pb::FieldCodec.ForMessage(58, global::Proto.HotFix.FloatKeyValueVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.FloatKeyValueVO> baseAttribute_ = new pbc::RepeatedField<global::Proto.HotFix.FloatKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.FloatKeyValueVO> BaseAttribute {
      get { return baseAttribute_; }
    }

    public const int ItemDataFieldNumber = 8;
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_itemData_codec
        = pb::FieldCodec.ForMessage(66, global::Proto.HotFix.IntKeyValueVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> itemData_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> ItemData {
      get { return itemData_; }
    }

    public const int UseSkillFieldNumber = 9;
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_useSkill_codec
        = pb::FieldCodec.ForMessage(74, global::Proto.HotFix.IntKeyValueVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> useSkill_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> UseSkill {
      get { return useSkill_; }
    }

    public const int KillEnemyFieldNumber = 10;
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_killEnemy_codec
        = pb::FieldCodec.ForMessage(82, global::Proto.HotFix.IntKeyValueVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> killEnemy_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> KillEnemy {
      get { return killEnemy_; }
    }

    /// <summary>
    /// This is the first scalar after the seven lists. Its tag is 88, which is (11 &lt;&lt; 3) | 0.
    /// </summary>
    public const int HeroSNFieldNumber = 11;
    private int heroSN_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HeroSN {
      get { return heroSN_; }
      set {
        heroSN_ = value;
      }
    }

    public const int EndLessIndexFieldNumber = 12;
    private int endLessIndex_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EndLessIndex {
      get { return endLessIndex_; }
      set {
        endLessIndex_ = value;
      }
    }

    public const int SceneDataIndexFieldNumber = 13;
    private int sceneDataIndex_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SceneDataIndex {
      get { return sceneDataIndex_; }
      set {
        sceneDataIndex_ = value;
      }
    }

    /// <summary>
    /// Only a true value is written, as tag 112 followed by the single byte 1. A false value takes
    /// no bytes at all.
    /// </summary>
    public const int DieFieldNumber = 14;
    private bool die_ = false;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Die {
      get { return die_; }
      set {
        die_ = value;
      }
    }

    public const int CurSceneLinkMonsterSNFieldNumber = 15;
    private int curSceneLinkMonsterSN_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurSceneLinkMonsterSN {
      get { return curSceneLinkMonsterSN_; }
      set {
        curSceneLinkMonsterSN_ = value;
      }
    }

    /// <summary>
    /// From field 16 upward, the tag is 128 or more and no longer fits in one varint byte. Every
    /// field from here on therefore costs two bytes of tag, which is why WriteTo passes two raw
    /// bytes and CalculateSize adds 2.
    /// </summary>
    public const int LastRefreshMapLayerFieldNumber = 16;
    private int lastRefreshMapLayer_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastRefreshMapLayer {
      get { return lastRefreshMapLayer_; }
      set {
        lastRefreshMapLayer_ = value;
      }
    }

    public const int LastRefreshMapSNFieldNumber = 17;
    private int lastRefreshMapSN_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastRefreshMapSN {
      get { return lastRefreshMapSN_; }
      set {
        lastRefreshMapSN_ = value;
      }
    }

    public const int RandomRoomLayerFieldNumber = 18;
    private int randomRoomLayer_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomRoomLayer {
      get { return randomRoomLayer_; }
      set {
        randomRoomLayer_ = value;
      }
    }

    public const int RandomRoomSNFieldNumber = 19;
    private int randomRoomSN_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomRoomSN {
      get { return randomRoomSN_; }
      set {
        randomRoomSN_ = value;
      }
    }

    /// <summary>
    /// This list sits between scalar fields 19 and 21 so that the output keeps ascending
    /// field-number order.
    /// </summary>
    public const int SaveRunTimeSummonFieldNumber = 20;
    /// <summary>
    /// Tag 162 is (20 &lt;&lt; 3) | 2. Encoded as a varint it takes two bytes, and the codec writes
    /// both of them for each entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.HotFix.RunTimeSummonVO> _repeated_saveRunTimeSummon_codec
        = pb::FieldCodec.ForMessage(162, global::Proto.HotFix.RunTimeSummonVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.RunTimeSummonVO> saveRunTimeSummon_ = new pbc::RepeatedField<global::Proto.HotFix.RunTimeSummonVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.RunTimeSummonVO> SaveRunTimeSummon {
      get { return saveRunTimeSummon_; }
    }

    public const int FuHuoCountFieldNumber = 21;
    private int fuHuoCount_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FuHuoCount {
      get { return fuHuoCount_; }
      set {
        fuHuoCount_ = value;
      }
    }

    public const int RealWuJinTiaozhanBuffFieldNumber = 22;
    private static readonly pb::FieldCodec<global::Proto.HotFix.IntKeyValueVO> _repeated_realWuJinTiaozhanBuff_codec
        = pb::FieldCodec.ForMessage(178, global::Proto.HotFix.IntKeyValueVO.Parser);
    private readonly pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> realWuJinTiaozhanBuff_ = new pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.HotFix.IntKeyValueVO> RealWuJinTiaozhanBuff {
      get { return realWuJinTiaozhanBuff_; }
    }

    public const int NoSelectFieldNumber = 23;
    private int noSelect_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NoSelect {
      get { return noSelect_; }
      set {
        noSelect_ = value;
      }
    }

    public const int RandomSkillTypeFieldNumber = 24;
    private int randomSkillType_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomSkillType {
      get { return randomSkillType_; }
      set {
        randomSkillType_ = value;
      }
    }

    public const int SaveRunTimeChallengDataFieldNumber = 25;
    /// <summary>
    /// Stays null until it is set or read. A null value means the field is left out on write;
    /// MergeFrom creates the instance the first time field 25 appears.
    /// </summary>
    private global::Proto.HotFix.SaveRunTimeChallengDataVO saveRunTimeChallengData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.SaveRunTimeChallengDataVO SaveRunTimeChallengData {
      get { return saveRunTimeChallengData_; }
      set {
        saveRunTimeChallengData_ = value;
      }
    }

    public const int LoopNormalFieldNumber = 26;
    private bool loopNormal_ = false;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool LoopNormal {
      get { return loopNormal_; }
      set {
        loopNormal_ = value;
      }
    }

    public const int CurNormalMainLvFieldNumber = 27;
    private int curNormalMainLv_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurNormalMainLv {
      get { return curNormalMainLv_; }
      set {
        curNormalMainLv_ = value;
      }
    }

    public const int CurNormalLvFieldNumber = 28;
    private int curNormalLv_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurNormalLv {
      get { return curNormalLv_; }
      set {
        curNormalLv_ = value;
      }
    }
    /// <summary>
    /// Writes the fields in ascending field-number order. A scalar is written only when it differs
    /// from its default, and each list is written through its codec, so an empty list writes
    /// nothing. Every branch here has a matching branch in CalculateSize, and the two must stay in
    /// step so the computed size equals the bytes written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // For example, SceneType 5 is written as tag byte 8, which is (1 << 3) | 0, followed by
      // varint 5: two bytes in all.
      if (SceneType != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(SceneType);
      }
      if (SceneSN != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(SceneSN);
      }
      if (CurCopeSceneIndex != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(CurCopeSceneIndex);
      }
      // The seven lists with field numbers 4 through 10 are written here, between field 3 and
      // field 11. Each codec holds its own tag, so no raw tag is written before these calls.
      spBuff_.WriteTo(output, _repeated_spBuff_codec);
      buff_.WriteTo(output, _repeated_buff_codec);
      skill_.WriteTo(output, _repeated_skill_codec);
      baseAttribute_.WriteTo(output, _repeated_baseAttribute_codec);
      itemData_.WriteTo(output, _repeated_itemData_codec);
      useSkill_.WriteTo(output, _repeated_useSkill_codec);
      killEnemy_.WriteTo(output, _repeated_killEnemy_codec);
      if (HeroSN != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(HeroSN);
      }
      if (EndLessIndex != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(EndLessIndex);
      }
      if (SceneDataIndex != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(SceneDataIndex);
      }
      // A true bool is written as the varint 1 after tag 112, which is (14 << 3) | 0.
      if (Die != false) {
        output.WriteRawTag(112);
        output.WriteBool(Die);
      }
      if (CurSceneLinkMonsterSN != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(CurSceneLinkMonsterSN);
      }
      if (LastRefreshMapLayer != 0) {
        // Field 16 with the varint type gives tag 128, and 128 as a varint is the two bytes 0x80
        // 0x01, hence the pair passed here. Later fields follow the same pattern, for example
        // 136,1 for field 17 and 224,1 for field 28.
        output.WriteRawTag(128, 1);
        output.WriteInt32(LastRefreshMapLayer);
      }
      if (LastRefreshMapSN != 0) {
        output.WriteRawTag(136, 1);
        output.WriteInt32(LastRefreshMapSN);
      }
      if (RandomRoomLayer != 0) {
        output.WriteRawTag(144, 1);
        output.WriteInt32(RandomRoomLayer);
      }
      if (RandomRoomSN != 0) {
        output.WriteRawTag(152, 1);
        output.WriteInt32(RandomRoomSN);
      }
      // Writes the field 20 entries, each under tag 162 with a length prefix. An empty list writes
      // nothing.
      saveRunTimeSummon_.WriteTo(output, _repeated_saveRunTimeSummon_codec);
      if (FuHuoCount != 0) {
        output.WriteRawTag(168, 1);
        output.WriteInt32(FuHuoCount);
      }
      realWuJinTiaozhanBuff_.WriteTo(output, _repeated_realWuJinTiaozhanBuff_codec);
      if (NoSelect != 0) {
        output.WriteRawTag(184, 1);
        output.WriteInt32(NoSelect);
      }
      if (RandomSkillType != 0) {
        output.WriteRawTag(192, 1);
        output.WriteInt32(RandomSkillType);
      }
      // The test is on the backing field. Any non-null instance is written even when all of its
      // own fields are default, which produces tag 202,1 followed by a zero length.
      if (saveRunTimeChallengData_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(SaveRunTimeChallengData);
      }
      if (LoopNormal != false) {
        output.WriteRawTag(208, 1);
        output.WriteBool(LoopNormal);
      }
      if (CurNormalMainLv != 0) {
        output.WriteRawTag(216, 1);
        output.WriteInt32(CurNormalMainLv);
      }
      if (CurNormalLv != 0) {
        output.WriteRawTag(224, 1);
        output.WriteInt32(CurNormalLv);
      }
    }

    /// <summary>
    /// Returns the exact number of bytes WriteTo will emit. For each present field it adds the tag
    /// bytes (1 for fields 1 to 15, 2 for field 16 and up) plus the size of the value. For example,
    /// HeroSN 300 adds 1 + 2 = 3, because 300 needs two varint bytes. A negative int32 is
    /// sign-extended and costs 10 value bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // The leading 1 is the single tag byte of field 1.
      if (SceneType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SceneType);
      }
      if (SceneSN != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SceneSN);
      }
      if (CurCopeSceneIndex != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurCopeSceneIndex);
      }
      // Each list reports its full encoded size, including tags and, for the packed spBuff, its
      // length prefix. An empty list adds 0.
      size += spBuff_.CalculateSize(_repeated_spBuff_codec);
      size += buff_.CalculateSize(_repeated_buff_codec);
      size += skill_.CalculateSize(_repeated_skill_codec);
      size += baseAttribute_.CalculateSize(_repeated_baseAttribute_codec);
      size += itemData_.CalculateSize(_repeated_itemData_codec);
      size += useSkill_.CalculateSize(_repeated_useSkill_codec);
      size += killEnemy_.CalculateSize(_repeated_killEnemy_codec);
      if (HeroSN != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HeroSN);
      }
      if (EndLessIndex != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EndLessIndex);
      }
      if (SceneDataIndex != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SceneDataIndex);
      }
      // A true bool costs one tag byte plus one value byte.
      if (Die != false) {
        size += 1 + 1;
      }
      if (CurSceneLinkMonsterSN != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurSceneLinkMonsterSN);
      }
      // The leading 2 is the two-byte tag needed for field 16 and above.
      if (LastRefreshMapLayer != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(LastRefreshMapLayer);
      }
      if (LastRefreshMapSN != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(LastRefreshMapSN);
      }
      if (RandomRoomLayer != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(RandomRoomLayer);
      }
      if (RandomRoomSN != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(RandomRoomSN);
      }
      size += saveRunTimeSummon_.CalculateSize(_repeated_saveRunTimeSummon_codec);
      if (FuHuoCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(FuHuoCount);
      }
      size += realWuJinTiaozhanBuff_.CalculateSize(_repeated_realWuJinTiaozhanBuff_codec);
      if (NoSelect != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(NoSelect);
      }
      if (RandomSkillType != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(RandomSkillType);
      }
      // Adds two tag bytes plus the nested message size. ComputeMessageSize covers both the body
      // and its varint length prefix.
      if (saveRunTimeChallengData_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SaveRunTimeChallengData);
      }
      if (LoopNormal != false) {
        size += 2 + 1;
      }
      if (CurNormalMainLv != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(CurNormalMainLv);
      }
      if (CurNormalLv != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(CurNormalLv);
      }
      // An instance with every scalar at its default, every list empty and no nested message
      // returns 0, matching a WriteTo that writes nothing.
      return size;
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input, then dispatches on the full tag
    /// value, so a field that arrives with an unexpected wire type falls to default and is skipped.
    /// Scalars take the last value seen, lists append, and the nested message merges. Calling this
    /// on an instance that already holds data therefore combines the two instead of replacing the
    /// old data.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Stops when ReadTag returns 0, which it does at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          // Any tag not listed below is skipped and not kept, so its data is absent if this
          // instance is written out again.
          default:
            input.SkipLastField();
            break;
          case 8: {
            SceneType = input.ReadInt32();
            break;
          }
          case 16: {
            SceneSN = input.ReadInt32();
            break;
          }
          case 24: {
            CurCopeSceneIndex = input.ReadInt32();
            break;
          }
          // Accepts both the packed (34) and the unpacked (32) encoding of field 4. AddEntriesFrom
          // reads each form according to the tag that was just read.
          case 34: 
          case 32: {
            spBuff_.AddEntriesFrom(input, _repeated_spBuff_codec);
            break;
          }
          // Each occurrence of tag 42 adds one RunTimeBuffVO to the list. Earlier entries are
          // kept, never replaced.
          case 42: {
            buff_.AddEntriesFrom(input, _repeated_buff_codec);
            break;
          }
          case 50: {
            skill_.AddEntriesFrom(input, _repeated_skill_codec);
            break;
          }
          case 58: {
            baseAttribute_.AddEntriesFrom(input, _repeated_baseAttribute_codec);
            break;
          }
          case 66: {
            itemData_.AddEntriesFrom(input, _repeated_itemData_codec);
            break;
          }
          case 74: {
            useSkill_.AddEntriesFrom(input, _repeated_useSkill_codec);
            break;
          }
          case 82: {
            killEnemy_.AddEntriesFrom(input, _repeated_killEnemy_codec);
            break;
          }
          case 88: {
            HeroSN = input.ReadInt32();
            break;
          }
          case 96: {
            EndLessIndex = input.ReadInt32();
            break;
          }
          case 104: {
            SceneDataIndex = input.ReadInt32();
            break;
          }
          // A later occurrence of tag 112 overwrites an earlier one.
          case 112: {
            Die = input.ReadBool();
            break;
          }
          case 120: {
            CurSceneLinkMonsterSN = input.ReadInt32();
            break;
          }
          // A one-byte case value works here even though the wire tag is two bytes, because
          // ReadTag decodes the varint first, so 0x80 0x01 arrives as 128.
          case 128: {
            LastRefreshMapLayer = input.ReadInt32();
            break;
          }
          case 136: {
            LastRefreshMapSN = input.ReadInt32();
            break;
          }
          case 144: {
            RandomRoomLayer = input.ReadInt32();
            break;
          }
          case 152: {
            RandomRoomSN = input.ReadInt32();
            break;
          }
          case 162: {
            saveRunTimeSummon_.AddEntriesFrom(input, _repeated_saveRunTimeSummon_codec);
            break;
          }
          case 168: {
            FuHuoCount = input.ReadInt32();
            break;
          }
          case 178: {
            realWuJinTiaozhanBuff_.AddEntriesFrom(input, _repeated_realWuJinTiaozhanBuff_codec);
            break;
          }
          case 184: {
            NoSelect = input.ReadInt32();
            break;
          }
          case 192: {
            RandomSkillType = input.ReadInt32();
            break;
          }
          // Tag 202 is (25 << 3) | 2, the length-delimited nested message.
          case 202: {
            // Reuses an existing nested instance, so repeated occurrences of field 25 merge into
            // it instead of replacing it.
            if (saveRunTimeChallengData_ == null) {
              saveRunTimeChallengData_ = new global::Proto.HotFix.SaveRunTimeChallengDataVO();
            }
            input.ReadMessage(saveRunTimeChallengData_);
            break;
          }
          case 208: {
            LoopNormal = input.ReadBool();
            break;
          }
          case 216: {
            CurNormalMainLv = input.ReadInt32();
            break;
          }
          case 224: {
            CurNormalLv = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries one flag, HadSave. When the flag is false nothing is written, so an encoded false is
  /// zero bytes long.
  /// </summary>
  public sealed class PlayerFightInit_S2C : pb::IMessage {
    private static readonly pb::MessageParser<PlayerFightInit_S2C> _parser = new pb::MessageParser<PlayerFightInit_S2C>(() => new PlayerFightInit_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PlayerFightInit_S2C> Parser { get { return _parser; } }

    public const int HadSaveFieldNumber = 1;
    private bool hadSave_ = false;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool HadSave {
      get { return hadSave_; }
      set {
        hadSave_ = value;
      }
    }
    /// <summary>
    /// Writes tag 8 (field 1, varint) and then the byte 1, and only when HadSave is true.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (HadSave != false) {
        output.WriteRawTag(8);
        output.WriteBool(HadSave);
      }
    }

    /// <summary>
    /// The size is 2 when HadSave is true and 0 when it is false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (HadSave != false) {
        size += 1 + 1;
      }
      return size;
    }

    /// <summary>
    /// Reads only tag 8; every other tag is skipped. The last occurrence of tag 8 wins.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            HadSave = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps one FightSaveAsg_VO as field 1 under tag 10, which is (1 &lt;&lt; 3) | 2, written as a
  /// length-prefixed nested message. A null Asg produces an empty encoding.
  /// </summary>
  public sealed class FightSave_C2S : pb::IMessage {
    private static readonly pb::MessageParser<FightSave_C2S> _parser = new pb::MessageParser<FightSave_C2S>(() => new FightSave_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FightSave_C2S> Parser { get { return _parser; } }

    public const int AsgFieldNumber = 1;
    private global::Proto.HotFix.FightSaveAsg_VO asg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.FightSaveAsg_VO Asg {
      get { return asg_; }
      set {
        asg_ = value;
      }
    }
    /// <summary>
    /// Writes the tag, then the length of Asg, then its body. The length equals what
    /// Asg.CalculateSize returns.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (asg_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Asg);
      }
    }

    /// <summary>
    /// One tag byte plus the length prefix and body of Asg, or 0 when Asg is null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (asg_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Asg);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            input.SkipLastField();
            break;
          // Merges into any Asg that is already present. Merging twice into one instance therefore
          // appends to the lists inside Asg and overwrites its scalars.
          case 10: {
            if (asg_ == null) {
              asg_ = new global::Proto.HotFix.FightSaveAsg_VO();
            }
            input.ReadMessage(asg_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Has no fields. WriteTo emits nothing, CalculateSize returns 0, and MergeFrom skips every tag
  /// it meets, so the encoded form is always empty.
  /// </summary>
  public sealed class FightSaveRestart_C2S : pb::IMessage {
    private static readonly pb::MessageParser<FightSaveRestart_C2S> _parser = new pb::MessageParser<FightSaveRestart_C2S>(() => new FightSaveRestart_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FightSaveRestart_C2S> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      return size;
    }

    /// <summary>
    /// Every tag falls to default and is skipped, so any input parses into the same empty instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

  /// <summary>
  /// Has the same layout as FightSave_C2S: one optional FightSaveAsg_VO under tag 10.
  /// </summary>
  public sealed class FightSaveRestart_S2C : pb::IMessage {
    private static readonly pb::MessageParser<FightSaveRestart_S2C> _parser = new pb::MessageParser<FightSaveRestart_S2C>(() => new FightSaveRestart_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FightSaveRestart_S2C> Parser { get { return _parser; } }

    public const int AsgFieldNumber = 1;
    private global::Proto.HotFix.FightSaveAsg_VO asg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HotFix.FightSaveAsg_VO Asg {
      get { return asg_; }
      set {
        asg_ = value;
      }
    }
    /// <summary>
    /// Writes nothing when Asg is null. Otherwise it writes tag 10 and then the nested message with
    /// its length prefix.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (asg_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Asg);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (asg_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Asg);
      }
      return size;
    }

    /// <summary>
    /// As in FightSave_C2S, a repeated tag 10 merges into the existing Asg instead of replacing it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (asg_ == null) {
              asg_ = new global::Proto.HotFix.FightSaveAsg_VO();
            }
            input.ReadMessage(asg_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Carries one string, Params, as field 1 under tag 10, which is (1 &lt;&lt; 3) | 2.
  /// </summary>
  public sealed class GM_C2S : pb::IMessage {
    private static readonly pb::MessageParser<GM_C2S> _parser = new pb::MessageParser<GM_C2S>(() => new GM_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GM_C2S> Parser { get { return _parser; } }

    public const int ParamsFieldNumber = 1;
    /// <summary>
    /// Starts as empty instead of null, so Params.Length in WriteTo and CalculateSize never meets a
    /// null value.
    /// </summary>
    private string params_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Params {
      get { return params_; }
      set {
        // Assigning null throws ArgumentNullException through CheckNotNull, which keeps the field
        // non-null.
        params_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Length counts UTF-16 characters, but only zero against nonzero matters here. The length
      // actually written is the UTF-8 byte count.
      if (Params.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Params);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // ComputeStringSize counts the UTF-8 bytes plus their varint length prefix. For example,
      // "ab" costs 1 + (1 + 2) = 4 bytes.
      if (Params.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Params);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // ReadString returns a non-null string, so the setter check passes. A later tag 10
            // replaces the value of an earlier one.
            Params = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code

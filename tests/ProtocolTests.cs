/*
 * Checks that HotFixTools.NetMessageToBytes writes plain protobuf. One test parses the bytes back
 * with the generated parser and compares each field; the other compares the exact bytes against a
 * hand-built encoding.
 */
using HotFix;
using Proto.HotFix;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void ClientSaveDataRoundTripsThroughTheWire()
    {
        InitClientSaveData_S2C aMsg = new InitClientSaveData_S2C();
        aMsg.LtPlayerClientVO.Add(new PlayerClientVO { Id = 1, Clientags = "1" });
        aMsg.LtPlayerClientVO.Add(new PlayerClientVO { Id = 2, Clientags = "3:7:12:" });
        // This entry sets no Clientags, so it tests the unset case: the string comes back as "",
        // the proto3 default, and not as null.
        aMsg.LtPlayerClientVO.Add(new PlayerClientVO { Id = 300 });

        byte[] aBytes = HotFixTools.NetMessageToBytes(aMsg);
        InitClientSaveData_S2C aBack = InitClientSaveData_S2C.Parser.ParseFrom(aBytes);

        // The byte count equals CalculateSize, so nothing is written around the message body, such
        // as a length prefix or a header.
        Assert.Equal(aMsg.CalculateSize(), aBytes.Length);
        Assert.Equal(3, aBack.LtPlayerClientVO.Count);
        Assert.Equal(1, aBack.LtPlayerClientVO[0].Id);
        Assert.Equal("1", aBack.LtPlayerClientVO[0].Clientags);
        Assert.Equal(2, aBack.LtPlayerClientVO[1].Id);
        Assert.Equal("3:7:12:", aBack.LtPlayerClientVO[1].Clientags);
        Assert.Equal(300, aBack.LtPlayerClientVO[2].Id);
        Assert.Equal("", aBack.LtPlayerClientVO[2].Clientags);
    }

    [Fact]
    public void DropPoolIsEncodedAsProto3()
    {
        DropPool_S2C aMsg = new DropPool_S2C();
        aMsg.SkillIds.Add(1);
        aMsg.SkillIds.Add(300);
        aMsg.SceneIds.Add(-1);

        // field 1 packed (tag 1<<3|2 = 0x0a): length 3, varint 1 = 01, varint 300 = ac 02;
        // field 2 empty: nothing; field 3 packed (0x1a): -1 as int32 is a 10-byte varint ff..ff 01.
        byte[] aExpected = {
            0x0a, 0x03, 0x01, 0xac, 0x02,
            0x1a, 0x0a, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0x01 };

        byte[] aBytes = HotFixTools.NetMessageToBytes(aMsg);
        // Comparing exact bytes also pins the field order and the packed form of repeated ints;
        // field 2 adds no bytes at all.
        Assert.Equal(aExpected, aBytes);
        // Reading the bytes back with the generated parser shows the encoding also decodes to the
        // same values.
        Assert.Equal(new[] { 1, 300 }, DropPool_S2C.Parser.ParseFrom(aBytes).SkillIds);
    }
}

using Xunit;

/// <summary>The core's pointer fields are 4 bytes: one is read and written without its neighbour.</summary>
public unsafe class PointerFieldTests
{
    [Fact]
    public void vector_cursors_take_first_and_last_and_leave_the_next_field()
    {
        // A byte vector (owner word, first +12, last +16, end +20), then a cursor and the word after it.
        int* vector = (int*)Module1.@new(36), cursor = vector + 6;
        int data = (int)Module1.@new(8);
        vector[0] = 77;
        vector[3] = data;
        vector[4] = data + 3;
        vector[5] = data + 8;
        cursor[2] = 0x5A5A5A5A;
        Module1.CloneSequenceCursorFirst((std.Adjustment*)vector, (std.SequenceCursor*)cursor);
        Assert.Equal(new[] { 77, data, 0x5A5A5A5A }, new[] { cursor[0], cursor[1], cursor[2] });
        Module1.CloneSequenceCursorLast((std.Adjustment*)vector, (std.SequenceCursor*)cursor);
        Assert.Equal(new[] { 77, data + 3, 0x5A5A5A5A }, new[] { cursor[0], cursor[1], cursor[2] });
    }
}

using Xunit;

public unsafe class NativeContainerTests
{
    private static int* Alloc(uint bytes) => (int*)Module1.@new(bytes);

    // A deque of ints whose proxy leads back to it, holding the given values from offset 0.
    private static int* Deque(params int[] values)
    {
        int* deque = Alloc(32);
        Module1.AllocateContainerAux((std.aio*)deque, null);
        if (values.Length > 0)
        {
            deque[4] = (int)Alloc(32);
            deque[5] = 8;
            for (int i = 0; i < values.Length; i++)
            {
                int* block = (int*)((int*)deque[4])[i / 4];
                if (block == null)
                    ((int*)deque[4])[i / 4] = (int)(block = Alloc(16));
                block[i % 4] = values[i];
            }
            deque[7] = values.Length;
        }
        return deque;
    }

    private static int[] Contents(int* deque)
    {
        var values = new int[deque[7]];
        for (int i = 0; i < values.Length; i++)
        {
            int offset = deque[6] + i, block = offset / 4;
            values[i] = ((int*)((int*)deque[4])[block % deque[5]])[offset % 4];
        }
        return values;
    }

    private static std.ajq At(int* deque, int index)
    {
        std.ajq it;
        Module1.GetDequeIterator((std.ajv*)deque, &it);
        ((int*)&it)[1] += index;
        return it;
    }

    [Fact]
    public void deque_insert_places_the_range_at_the_position_and_keeps_elements_across_map_growth()
    {
        int* source = Deque(1, 2, 3), deque = Deque();
        std.ajq first = At(source, 0), last = At(source, 3);
        Module1.InsertIntoDeque((std.ajv*)deque, At(deque, 0), first, last);
        Module1.InsertIntoDeque((std.ajv*)deque, At(deque, 1), first, last);
        Assert.Equal(new[] { 1, 1, 2, 3, 2, 3 }, Contents(deque));
        // With the first element in the second block, growing the map must keep every offset.
        for (int i = 0; i < 5; i++)
            Module1.ReleaseDequeFront((std.ajv*)deque);
        for (int i = 0; i < 11; i++)
            Module1.InsertIntoDeque((std.ajv*)deque, At(deque, 0), first, last);
        Assert.Equal(16, deque[5]);
        int[] values = Contents(deque);
        Assert.Equal(34, values.Length);
        for (int i = 0; i < 33; i++)
            Assert.Equal(i % 3 + 1, values[i]);
        Assert.Equal(3, values[33]);
    }

    [Fact]
    public void vector_insert_from_a_deque_rotates_in_place_or_moves_to_a_larger_block()
    {
        int* source = Deque(1, 2, 3), vector = Alloc(24), buffer = Alloc(32);
        buffer[0] = 10;
        buffer[1] = 20;
        vector[3] = (int)buffer;
        vector[4] = (int)(buffer + 2);
        vector[5] = (int)(buffer + 8);
        std.ajr first, last;
        Module1.GetDequeIterator((std.ajv*)source, &first);
        last = first;
        ((int*)&last)[1] = 3;
        foreach (int index in new[] { 1, 4, 0 })
        {
            std.ajo where;
            ((int*)&where)[1] = vector[3] + index * 4;
            Module1.InsertIntoVector((std.abs*)vector, where, first, last);
        }
        var values = new int[(vector[4] - vector[3]) / 4];
        for (int i = 0; i < values.Length; i++)
            values[i] = ((int*)vector[3])[i];
        Assert.Equal(new[] { 1, 2, 3, 10, 1, 2, 3, 1, 2, 3, 20 }, values);
        // The third insert did not fit in 8 and moved to 8 + 4 = 12 slots.
        Assert.Equal(12, (vector[5] - vector[3]) / 4);
    }

    [Fact]
    public void set_iterator_visits_nodes_in_order_and_clear_leaves_an_empty_head()
    {
        int* head = Alloc(20), a = Alloc(20), b = Alloc(20), c = Alloc(20);
        ((byte*)head)[17] = 1;
        foreach (int* node in new[] { a, c })
        {
            node[0] = node[2] = (int)head;
            node[1] = (int)b;
        }
        b[0] = (int)a;
        b[1] = (int)head;
        b[2] = (int)c;
        head[0] = (int)a;
        head[1] = (int)b;
        head[2] = (int)c;
        int* it = Alloc(8);
        it[0] = 1;
        it[1] = (int)a;
        foreach (var expected in new[] { (int)b, (int)c, (int)head })
        {
            Module1.NormalizeConstIterator((std.ConstIteratorBase.const_iterator*)it);
            Assert.Equal(expected, it[1]);
        }
        int* set = Alloc(32);
        set[6] = (int)head;
        set[7] = 3;
        Module1.ClearColumnList((std.ConstIteratorBase*)set);
        Assert.Equal(new[] { (int)head, (int)head, (int)head, 0 }, new[] { head[0], head[1], head[2], set[7] });
    }

    [Fact]
    public void stream_exposes_written_text_and_seeks_within_it()
    {
        byte* stream = (byte*)Alloc(80);
        var streamBase = (std.StreamBufferBase*)stream;
        sbyte* chars = (sbyte*)Alloc(16);
        Module1.SetPutArea(streamBase, chars, chars + 16);
        chars[0] = (sbyte)'a';
        chars[1] = (sbyte)'b';
        chars[2] = (sbyte)'c';
        Module1.AdvancePutPointer(streamBase, 3);
        Module1.SetGetArea(streamBase, chars, chars, chars);
        *(int*)(stream + 68) = 1;
        Assert.Equal('a', Module1.PeekChar((boost.io.StreamBuffer*)stream));
        var result = (std.SeekResult*)Alloc(24);
        Module1.SeekStream((boost.io.StreamBuffer*)stream, result, 2, 0, 1);
        Assert.Equal(2, *(int*)result);
        Assert.Equal('c', Module1.PeekChar((boost.io.StreamBuffer*)stream));
        // Past the written text the seek fails and nothing moves.
        Module1.SeekStream((boost.io.StreamBuffer*)stream, result, 2, 1, 1);
        Assert.Equal(-1, *(int*)result);
        Assert.Equal((int)(chars + 2), (int)Module1.GetGetPointer(streamBase));
    }
}

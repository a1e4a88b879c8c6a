/*
 * Builds a native container by hand, with three linked nodes a, b and c under a head node and a
 * count of 3, and passes it to Module1.ClearColumnList. It then checks that the head's three links
 * point back to the head itself and that the count slot is 0.
 */
using Xunit;

public unsafe class NativeContainerTests
{
    private static int* Alloc(uint bytes) => (int*)Module1.@new(bytes);

    [Fact]
    public void set_clear_leaves_an_empty_head()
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
        int* set = Alloc(32);
        set[6] = (int)head;
        set[7] = 3;
        Module1.ClearColumnList((std.ConstIteratorBase*)set);
        Assert.Equal(new[] { (int)head, (int)head, (int)head, 0 }, new[] { head[0], head[1], head[2], set[7] });
    }
}

// Stand-in for the ILRuntime-trimmed Google.Protobuf runtime (Google.Protobuf.Reflection): the trimmed runtime has no descriptors, but the generated files import this namespace, and a namespace is only seen in a referenced assembly through a type in it.
namespace Google.Protobuf.Reflection
{
    static class NoDescriptors
    {
    }
}

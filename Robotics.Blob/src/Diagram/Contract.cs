/*
 * Holds the contract identifier for the diagram namespace of the blob service.
 */
namespace Robotics.Blob.Diagram
{
    internal static class Contract
    {
        public const string Identifier = "http://schemas.tempuri.org/2007/10/blob/diagram.html";
    }
}

/*
 * Subclasses BinaryReader over a stream, adding no reading behavior of its own.
 */
using UnityEngine;
using System.IO;

class PSDReader : BinaryReader
{
 /// <summary>
 /// Hands the stream to BinaryReader, which reads values in little-endian order.
 /// </summary>
 public PSDReader(Stream input) : base(input)
 {
 }
}

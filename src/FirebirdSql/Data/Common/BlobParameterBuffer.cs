/*
 * A parameter buffer for blobs that adds nothing beyond the base byte-order choice.
 */
namespace FirebirdSql.Data.Common
{
	internal sealed class BlobParameterBuffer : ParameterBuffer
	{
		public BlobParameterBuffer(bool isLittleEndian) : base(isLittleEndian)
		{
		}
	}
}

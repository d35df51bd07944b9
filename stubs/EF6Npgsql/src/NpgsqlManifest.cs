// Stand-in: the provider manifest of the small EF6 provider for PostgreSQL, only the store types
// that the federation profile table uses (text, uuid, timestamp).
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Xml;

namespace EF6Npgsql
{
    /// <summary>
    /// Stand-in provider manifest: maps the store types text, uuid and timestamp to EDM types and back
    /// </summary>
    public class NpgsqlManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// The manifest token, as the SSDL's ProviderManifestToken names it
        /// </summary>
        public const string Token = "15";

        private const string ManifestXml =
            @"<ProviderManifest Namespace=""EF6Npgsql"" xmlns=""http://schemas.microsoft.com/ado/2006/04/edm/providermanifest"">
                <Types>
                  <Type Name=""text"" PrimitiveTypeKind=""String"">
                    <FacetDescriptions>
                      <MaxLength DefaultValue=""1073741823"" Constant=""true"" />
                      <Unicode DefaultValue=""true"" Constant=""true"" />
                      <FixedLength DefaultValue=""false"" Constant=""true"" />
                    </FacetDescriptions>
                  </Type>
                  <Type Name=""uuid"" PrimitiveTypeKind=""Guid"" />
                  <Type Name=""timestamp"" PrimitiveTypeKind=""DateTime"">
                    <FacetDescriptions>
                      <Precision DefaultValue=""6"" Constant=""true"" />
                    </FacetDescriptions>
                  </Type>
                </Types>
              </ProviderManifest>";

        /// <summary>
        /// Loads the manifest XML above
        /// </summary>
        public NpgsqlManifest() : base(XmlReader.Create(new StringReader(ManifestXml)))
        {
        }

        /// <summary>
        /// The EDM type of a store type: String for text, Guid for uuid, DateTime for timestamp
        /// </summary>
        /// <param name="storeType">Store type</param>
        /// <returns>EDM type</returns>
        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            PrimitiveType edmType = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
            if (edmType.PrimitiveTypeKind == PrimitiveTypeKind.String)
            {
                return TypeUsage.CreateStringTypeUsage(edmType, true, false);
            }
            return TypeUsage.CreateDefaultTypeUsage(edmType);
        }

        /// <summary>
        /// The store type of an EDM type: text for String, uuid for Guid, timestamp for DateTime
        /// </summary>
        /// <param name="edmType">EDM type</param>
        /// <returns>Store type</returns>
        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            switch (((PrimitiveType)edmType.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["text"]);
                case PrimitiveTypeKind.Guid:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["uuid"]);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["timestamp"]);
            }
            throw new NotSupportedException("EF6Npgsql stand-in: no store type for " + edmType);
        }

        /// <summary>
        /// Schema information for tools: not part of the stand-in
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType)
        {
            throw new NotSupportedException("EF6Npgsql stand-in: no " + informationType);
        }
    }
}

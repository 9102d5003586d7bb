<?xml version="1.0" encoding="utf-8"?>
<!-- Turns an FxCop report into the Review XML that AnnotationList.ReadAsXml reads: one Annotation per
     Issue of a namespace, type or member message, with no whitespace between elements. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns="http://www.zennorel.com/schemas/2007/gl/interop/sharpdevelop+community/review/">
	<xsl:output method="xml" indent="no"/>
	<xsl:strip-space elements="*"/>
	
	<xsl:template match="/">
		<Review>
			<xsl:for-each select="//Namespace/Messages/Message/Issue | //Type/Messages/Message/Issue | //Member/Messages/Message/Issue">
				<xsl:variable name="owner" select="../../.."/>
				<Annotation CreatedBy="FxCop" CreatedDate="{../@Created}" IndicatorIcon="Community.Icons.ImportFxCopAnnotations" Status="Active" Resolution="None">
					<Comment><xsl:value-of select="concat(../@CheckId, ' ', ../@TypeName, ': ', .)"/></Comment>
					<xsl:choose>
						<xsl:when test="local-name($owner) = 'Namespace'">
							<CodeReference Type="Namespace" Element="{$owner/@Name}"/>
						</xsl:when>
						<xsl:when test="local-name($owner) = 'Type'">
							<CodeReference Type="Type" Element="{$owner/ancestor::Namespace[1]/@Name}.{$owner/@Name}"/>
						</xsl:when>
						<xsl:otherwise>
							<xsl:call-template name="member">
								<xsl:with-param name="member" select="$owner"/>
							</xsl:call-template>
						</xsl:otherwise>
					</xsl:choose>
				</Annotation>
			</xsl:for-each>
		</Review>
	</xsl:template>
	
	<!-- Method, Property, Field or Event (any other kind is Method), named Namespace.Type.Member with
	     the member name's leading '#' and an empty '()' dropped. -->
	<xsl:template name="member">
		<xsl:param name="member"/>
		<xsl:variable name="kind" select="$member/@Kind"/>
		<xsl:variable name="hashless">
			<xsl:choose>
				<xsl:when test="starts-with($member/@Name, '#')"><xsl:value-of select="substring($member/@Name, 2)"/></xsl:when>
				<xsl:otherwise><xsl:value-of select="$member/@Name"/></xsl:otherwise>
			</xsl:choose>
		</xsl:variable>
		<xsl:variable name="name">
			<xsl:choose>
				<xsl:when test="substring($hashless, string-length($hashless) - 1) = '()'"><xsl:value-of select="substring($hashless, 1, string-length($hashless) - 2)"/></xsl:when>
				<xsl:otherwise><xsl:value-of select="$hashless"/></xsl:otherwise>
			</xsl:choose>
		</xsl:variable>
		<CodeReference Element="{$member/ancestor::Namespace[1]/@Name}.{$member/ancestor::Type[1]/@Name}.{$name}">
			<xsl:attribute name="Type">
				<xsl:choose>
					<xsl:when test="$kind = 'Property' or $kind = 'Field' or $kind = 'Event'"><xsl:value-of select="$kind"/></xsl:when>
					<xsl:otherwise>Method</xsl:otherwise>
				</xsl:choose>
			</xsl:attribute>
		</CodeReference>
	</xsl:template>
</xsl:stylesheet>

<?xml version="1.0" encoding="UTF-8"?>
<!-- A plain report template for Reports > Create Report...: one line per member of the
     club-data XML that IntermediateXmlCreator writes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:fo="http://www.w3.org/1999/XSL/Format">
  <xsl:template match="/club-data">
    <fo:root>
      <fo:layout-master-set>
        <fo:simple-page-master master-name="list" page-height="297mm" page-width="210mm" margin="15mm">
          <fo:region-body/>
        </fo:simple-page-master>
      </fo:layout-master-set>
      <fo:page-sequence master-reference="list">
        <fo:flow flow-name="xsl-region-body">
          <fo:block font-size="16pt" font-weight="bold">Member List</fo:block>
          <xsl:for-each select="member">
            <fo:block><xsl:value-of select="name/displayname"/>, <xsl:value-of select="address/street"/><xsl:text> </xsl:text><xsl:value-of select="address/suburb"/><xsl:text> </xsl:text><xsl:value-of select="address/state"/><xsl:text> </xsl:text><xsl:value-of select="address/postcode"/>, <xsl:value-of select="membership-details/membership-type"/>, paid until <xsl:value-of select="financial-details/current-details/paid-until"/></fo:block>
          </xsl:for-each>
        </fo:flow>
      </fo:page-sequence>
    </fo:root>
  </xsl:template>
</xsl:stylesheet>

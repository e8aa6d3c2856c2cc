<?xml version="1.0" encoding="UTF-8"?>
<!-- The invoice template CreateInvoice uses: one page per member of the club-data XML that
     IntermediateXmlCreator writes, with the member's bill items and their totals. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:fo="http://www.w3.org/1999/XSL/Format">
  <xsl:template match="/club-data">
    <fo:root>
      <fo:layout-master-set>
        <fo:simple-page-master master-name="invoice" page-height="297mm" page-width="210mm" margin="20mm">
          <fo:region-body/>
        </fo:simple-page-master>
      </fo:layout-master-set>
      <xsl:for-each select="member">
        <fo:page-sequence master-reference="invoice">
          <fo:flow flow-name="xsl-region-body">
            <fo:block font-size="16pt" font-weight="bold">Invoice</fo:block>
            <fo:block><xsl:value-of select="name/displayname"/></fo:block>
            <fo:block><xsl:value-of select="address/street"/></fo:block>
            <xsl:if test="address/street2 != ''">
              <fo:block><xsl:value-of select="address/street2"/></fo:block>
            </xsl:if>
            <fo:block><xsl:value-of select="address/suburbUpper"/><xsl:text> </xsl:text><xsl:value-of select="address/state"/><xsl:text> </xsl:text><xsl:value-of select="address/postcode"/></fo:block>
            <fo:block space-before="10mm" font-weight="bold">Item, quantity, fee, fee if paid by the discount date</fo:block>
            <xsl:for-each select="bill-items/bill-item">
              <fo:block><xsl:value-of select="description"/>, <xsl:value-of select="quantity"/>, <xsl:value-of select="fee-total"/>, <xsl:value-of select="discount-fee-total"/></fo:block>
            </xsl:for-each>
            <fo:block space-before="5mm" font-weight="bold">Total: <xsl:value-of select="sum(bill-items/bill-item/fee-total)"/></fo:block>
            <fo:block font-weight="bold">Total if paid by <xsl:value-of select="bill-items/discount-date"/>: <xsl:value-of select="sum(bill-items/bill-item/discount-fee-total)"/></fo:block>
          </fo:flow>
        </fo:page-sequence>
      </xsl:for-each>
    </fo:root>
  </xsl:template>
</xsl:stylesheet>

-- Sample notices for the group GRP1.
USE webadmin;
INSERT INTO tbl_AddendumNotice (GroupID, NoticeTitle, NoticeText, ActionOnReject, ShowCheckBox, CheckBoxLabel, LogOffMessage) VALUES
('GRP1', 'Risk Disclosure', 'Trading in derivatives carries a high level of risk and may not be suitable for all investors.', 0, 1, 'I have read and understood the risk disclosure', ''),
('GRP1', 'Margin Policy', 'From next month the margin for intraday positions is collected in full before the order is placed.', 1, 0, '', 'Rejecting the margin policy logs you off. Do you want to go on?'),
('GRP1', 'Trading Holidays', 'The exchanges stay closed on the holidays listed in the circular of this month.', 0, 0, '', '');
